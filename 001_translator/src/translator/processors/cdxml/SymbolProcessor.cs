/*
 * Reads symbol data from a parsed CDXML element: Configure stores the SymbolType attribute and the
 * first two bounding-box points as start and end, and Cleanup clears these fields before calling
 * the base cleanup.
 */
using System;
using System.Collections.Generic;

using translator;
using translator.cdxml;
using translator.graphics;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	public abstract class SymbolProcessor<E>: CDXMLProcessor<E> where E : Environment
	{
		protected double symbolSize = 0;
		protected Point symbolStart = null;
		protected Point symbolEnd = null;
		protected string symbolType = null;
		
	
		public SymbolProcessor() {}
		
		protected override void Configure()
		{
			base.Configure();
			
			ParsedElement symbol = this.Element;
			if (symbol.HasAttribute("SymbolType")) {
				symbolType = symbol.GetAttribute("SymbolType");
			}

			if (boundingBoxCoordinates != null)
			{
				// Only the first two parsed points are used, so the box string must yield at least
				// two points or the indexing throws.
				List<Point> boundingBox = ParsePoints(boundingBoxCoordinates, symbol);
				symbolStart = boundingBox[0];
				symbolEnd = boundingBox[1];
			}
		}
		
		protected override void Cleanup()
		{
			symbolSize = 0;
			symbolStart = null;
			symbolEnd = null;
			symbolType = null;
			base.Cleanup();
			
		}
	
	}
}
