/*
 * Gives a bio-shape processor one fixed drawing script and turns the resulting point lists into
 * shaded splines through the base class's helper.
 */
using System;
using System.Collections.Generic;
using System.Text;

using translator;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	public class SubstrateEnzyme2Processor<E>: BioShapeProcessor<E> where E : Environment
	{
		public SubstrateEnzyme2Processor()
		{
		}
		
		protected override void CreateProgram()
		{
			programScript = new StringBuilder();
			
			// A new builder is made on each call, so calling CreateProgram again replaces the
			// script instead of appending to it.
			programScript.Append("1000 w 400 h " +
				"w 0 moveto " +
				"w h add h neg gycurveto " +
				"h neg h 3 mul neg gycurveto " +
				"w 2 mul neg 0 gxcurveto " +
				"w 3 mul 2 div neg h 1.2 mul gycurveto " +
				"w neg h 1.2 mul lineto " +
				"w neg h 2.2 mul lineto " +
				"w h 2 div add neg h 2.2 mul lineto " +
				"w h 3 mul gycurveto " +
				"w h 3 mul add h 2 mul gxcurveto " +
				"w h 2 mul add h gycurveto " +
				"w h add h lineto " +
				"w 0 gxcurveto ");

		}
		
		protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
		{
			return CreateShadedSplines(shapes);
		}	
	}
}
