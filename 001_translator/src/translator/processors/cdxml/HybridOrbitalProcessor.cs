/*
 * Draws a hybrid orbital as two lobe splines built from the base fields center, deltaX and deltaY,
 * gathered in one composite. Whether each lobe is shaded with a radial gradient, solid-filled with
 * color or filled with the background color depends on the prefix of orbitalType and on whether it
 * contains "Filled".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using translator.graphics.gradients;
using translator.graphics.shapes;
using translator.graphics.shapes.builders;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Processor for the hybrid orbital shape
	/// </summary>
	public class HybridOrbitalProcessor<E> : OrbitalProcessor<E> where E: translator.Environment
	{

		public HybridOrbitalProcessor() : base() {}

		#region Methods
		protected override void Process()
		{
			ParsedElement element = Element;			
			
			// Lobe A uses -2/5 of the deltas, so it points the other way and is shorter. For
			// example, deltaX 10 and deltaY 5 give -4 and -2. Integer division would truncate here
			// if the deltas are ints.
			SplineConfiguration humpLobeA = BuildLobeSpline(center, (-2 * deltaX) / 5, (-2 * deltaY) / 5, false);

			// Only a "hybridPlus" type gets the colored style on lobe A. Every other type gets
			// lobe A filled with backgroundColor.
			if (orbitalType.StartsWith("hybridPlus"))
			{
				if (orbitalType.IndexOf("Filled") == -1)
				{
					humpLobeA.StrokeWidth = lineWidth;
					humpLobeA.IsShaded = true;					
					humpLobeA.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
				}
				else
				{
					humpLobeA.IsFill = true;
					humpLobeA.FillColor = color;
					humpLobeA.StrokeWidth = lineWidth;
				}
			}
			else
			{
				humpLobeA.StrokeWidth = lineWidth;
				humpLobeA.IsFill = true;
				humpLobeA.FillColor = backgroundColor;
			}
			
			humpLobeA.Color = color;
			humpLobeA.ZOrder = zOrder;

			SplineConfiguration humpLobeB = BuildLobeSpline(center, deltaX, deltaY, false);
			// This mirrors lobe A for "hybridMinus", except that the filled variant sets stroke
			// width 0.
			if (orbitalType.StartsWith("hybridMinus"))
			{
				if (orbitalType.IndexOf("Filled") == -1)
				{
					humpLobeB.StrokeWidth = lineWidth;
					humpLobeB.IsShaded = true;					
					humpLobeB.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
				}
				else
				{
					humpLobeB.IsFill = true;
					humpLobeB.FillColor = color;
					humpLobeB.StrokeWidth = 0;
				}				
			}
			else
			{
				humpLobeB.StrokeWidth = lineWidth;
				humpLobeB.IsFill = true;
				humpLobeB.FillColor = backgroundColor;				
			}
			
			humpLobeB.Color = color;
			humpLobeB.ZOrder = zOrder;
			
			// Both lobes carry the element's Id.
			humpLobeA.Id = element.Id;
			humpLobeB.Id = element.Id;			
			
			CompositeShapeConfiguration resultingConfiguration =
				new CompositeShapeConfiguration(
					"Orbital" + element.Id,
					new List<IShapeBuilderConfiguration>());
			
			resultingConfiguration.AddConfiguration(humpLobeA);
			resultingConfiguration.AddConfiguration(humpLobeB);
			resultingConfiguration.ZOrder = zOrder;
			
			
			this.ResultingConfiguration = resultingConfiguration;
		}
		#endregion
	}
}
