/*
 * Writes a short postfix drawing script into programScript and ends it with the base class's
 * flip-X command. The shapes parsed from the script are drawn as shaded splines.
 */
using System;
using System.Collections.Generic;
using System.Text;

using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	public class IonChannelProcessor<E> : BioShapeProcessor<E> where E: translator.Environment
	{

		public IonChannelProcessor() : base() {}

		#region abstract methods
		protected override void CreateProgram()
		{
			// A new builder replaces any earlier content, so this script is the only one.
			programScript = new StringBuilder();
			// Here's the script to a ion channel reseptor
			programScript.Append("500 w 1000 h ");
			// Operands come before operators, for example "1.5 w mul" and "h 2 mul".
			programScript.Append("1.5 w mul h 2 mul moveto ");
			programScript.Append("1.5 w mul h 2 mul w h w 0 curveto ");
			programScript.Append("w 3 mul h 2 mul neg gycurveto ");
			programScript.Append("w 4 mul 0 gxcurveto ");
			programScript.Append("w 2 mul h gycurveto ");
			programScript.Append("1.5 w mul h 2 mul gycurveto ");
			// The flip command goes last, after every curve command.
			programScript.Append(COMMAND_FLIP_X);
		}
		
		protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
		{
			return CreateShadedSplines(shapes);
		}
		#endregion
	}
}
