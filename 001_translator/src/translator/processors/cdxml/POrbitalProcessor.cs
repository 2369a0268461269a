/*
 * Builds a two-lobe orbital as one composite named after the element id: a main lobe spline drawn
 * from the center along (deltaX, deltaY) and a second lobe mirrored through the center. Both lobes
 * share the element id, color, line width and z-order.
 */
namespace translator.processors.cdxml
{
	using System.Collections.Generic;
	using graphics;
	using graphics.gradients;
	using graphics.shapes.builders;
	using graphics.shapes.builders.configurations;
	using utils;

	public class POrbitalProcessor<E> : OrbitalProcessor<E> where E : Environment
	{
		
		override protected void Process()
		{
			ParsedElement element = Element;
			
			SplineConfiguration mainConfiguration = BuildLobeSpline(center, deltaX, deltaY, false);
			mainConfiguration.Color = color;
			mainConfiguration.ZOrder = zOrder;
			// Any orbital type whose name lacks "Filled" gets radial-gradient shading; a "Filled"
			// type becomes a solid lobe in the stroke color instead.
			if (orbitalType.IndexOf("Filled") == -1)
			{
				mainConfiguration.StrokeWidth = lineWidth;
				mainConfiguration.IsShaded = true;
				mainConfiguration.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
			}
			else
			{
				mainConfiguration.StrokeWidth = lineWidth;
				mainConfiguration.IsFill = true;
				mainConfiguration.FillColor = color;
			}
			
			// Negating both deltas mirrors the lobe through the center; filling it with the
			// background color leaves only its outline showing.
			SplineConfiguration shadowConfiguration = BuildLobeSpline(center, -deltaX, -deltaY, false);
			shadowConfiguration.StrokeWidth = lineWidth;
			shadowConfiguration.Color = color;
			shadowConfiguration.ZOrder = zOrder;
			shadowConfiguration.IsFill = true;
			shadowConfiguration.FillColor = backgroundColor;
			
			mainConfiguration.Id = element.Id;
			shadowConfiguration.Id = element.Id;
			
			
			CompositeShapeConfiguration res = new CompositeShapeConfiguration("Orbital" + element.Id, new List<IShapeBuilderConfiguration>());
			res.AddConfiguration(mainConfiguration);
			res.AddConfiguration(shadowConfiguration);
			res.ZOrder = zOrder;
			
			ResultingConfiguration = res;
		}
		
	}
}
