using System;
using System.Collections.Generic;
using System.Text;

using translator;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Outlines an enzyme with a single substrate pocket from a path script and fills it with
	/// shaded splines built from the resulting point lists.
	/// </summary>
	public class SubstrateEnzyme1Processor<E> : BioShapeProcessor<E> where E : Environment
	{
		public SubstrateEnzyme1Processor()
		{
		}

		/// <summary>
		/// The outline of the two-substrate enzyme with its second pocket smoothed over: from the
		/// far left the body curves straight round to the top, and only the pocket between
		/// (w, 0) and (w + h, h) stays open.
		/// </summary>
		protected override void CreateProgram()
		{
			programScript = new StringBuilder();

			programScript.Append("1000 w 400 h " +
				"w 0 moveto " +
				"w h add h neg gycurveto " +
				"h neg h 3 mul neg gycurveto " +
				"w 2 mul neg 0 gxcurveto " +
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
