/*
 * Describes a receptor outline as a script program plus numeric parameters for the bio-shape base
 * class, and renders the resulting shapes as shaded splines.
 */
namespace translator.processors.cdxml
{
	using System.Collections.Generic;
	using graphics.shapes.builders.configurations;
	using utils;

	public class ReceptorProcessor<E> : BioShapeProcessor<E> where E : Environment
	{
		
		override protected void CreateProgram()
		{
			// The script opens with six name/value pairs (R, r, h1 to h4) that the drawing
			// commands below refer to by name.
			programScript.Append("2000 R 500 r 1000 h1 1000 h2 1000 h3 1000 h4 ");
			programScript.Append("2 r h1 0 control ");
			programScript.Append("0 0 moveto ");
			programScript.Append("R 2 mul 0 R h1 r h1 curve ");
			programScript.Append("0 h2 line ");
			programScript.Append("R 3 mul 0 R 1.5 mul h3 h4 add R 1.5 mul h3 h4 add curve ");
			programScript.Append("0 h4 neg 0 h4 neg R 1.5 mul r add neg h4 neg curve ");
			programScript.Append("finishx ");
		}
		
		override protected void Configure()
		{
			base.Configure();
			double neckWidth = double.Parse(Element.GetAttribute("NeckWidth")) * 20;
			// Six parameters follow in the same order as the script's names: 2000, then NeckWidth
			// × 20 in place of r's 500, then four 1000s. The two lists need to stay aligned.
			programParameters.Add(new CDPParam(2000));
			programParameters.Add(new CDPParam(neckWidth));
			programParameters.Add(new CDPParam(1000));
			programParameters.Add(new CDPParam(1000));
			programParameters.Add(new CDPParam(1000));
			programParameters.Add(new CDPParam(1000));
		}
		
		override protected List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
		{
			return CreateShadedSplines(shapes);
		}
		
	}
}
