/*
 * Builds the drawing configuration for a four-lobed orbital. Two lobes lie along ±(deltaX, deltaY)
 * and carry the orbital colour, and two lobes lie along the perpendicular direction and are filled
 * with the background colour. Process reads the centre, deltas, colours, line width, z-order and
 * orbitalType from inherited OrbitalProcessor state. It stores one CompositeShapeConfiguration,
 * named "Orbital" plus the element id, in ResultingConfiguration.
 */
namespace translator.processors.cdxml
{
    using System;
    using translator.graphics.shapes.builders.configurations;
    using System.Collections.Generic;
    using utils;
    using translator.graphics.gradients;

    public class DXYOrbitalProcessor<E> : OrbitalProcessor<E> where E : translator.Environment
    {
        public DXYOrbitalProcessor() {}

        protected override void Process()
        {
            ParsedElement element = this.Element;
            // Negating both deltas mirrors the lobe through the centre, so lobe1 and lobe2 point
            // in opposite directions.
            SplineConfiguration lobe1 = this.BuildLobeSpline(this.center, this.deltaX, this.deltaY, true);
            SplineConfiguration lobe2 = this.BuildLobeSpline(this.center, -this.deltaX, -this.deltaY, true);
            lobe1.StrokeWidth = this.lineWidth;
            lobe2.StrokeWidth = this.lineWidth;

            // A type string without "Filled" gives both coloured lobes a radial gradient. One that
            // contains "Filled" gives them a solid fill in this.color instead.
            if (this.orbitalType.IndexOf("Filled") == -1)
            {
                lobe1.IsShaded = true;
                lobe1.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
                lobe2.IsShaded = true;
                lobe2.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
            }
            else
            {
                lobe1.IsFill = true;
                lobe1.FillColor = this.color;
                lobe2.IsFill = true;
                lobe2.FillColor = this.color;
            }
            lobe1.Color = this.color;
            lobe1.ZOrder = this.zOrder;
            lobe2.Color = this.color;
            lobe2.ZOrder = this.zOrder;
            lobe1.Id = element.Id;
            lobe2.Id = element.Id;
            
            // Swapping the deltas and negating one turns (deltaX, deltaY) by 90 degrees; for
            // example (3, 1) becomes (1, -3). So these two lobes sit across the coloured pair.
            SplineConfiguration lobe3 = this.BuildLobeSpline(this.center, this.deltaY, -this.deltaX, true);
            SplineConfiguration lobe4 = this.BuildLobeSpline(this.center, -this.deltaY, this.deltaX, true);
            lobe3.StrokeWidth = this.lineWidth;
            lobe3.Color = this.color;
            lobe3.ZOrder = this.zOrder;
            lobe3.IsFill = true;
            lobe3.FillColor = this.backgroundColor;
            lobe4.StrokeWidth = this.lineWidth;
            lobe4.Color = this.color;
            lobe4.ZOrder = this.zOrder;
            lobe4.IsFill = true;
            lobe4.FillColor = this.backgroundColor;

            // Lobes are added in order, so the background-filled pair follows the coloured pair
            // inside the composite.
            CompositeShapeConfiguration cmpConfig = new CompositeShapeConfiguration("Orbital" + element.Id, new List<IShapeBuilderConfiguration>());
            cmpConfig.AddConfiguration(lobe1);
            cmpConfig.AddConfiguration(lobe2);
            cmpConfig.AddConfiguration(lobe3);
            cmpConfig.AddConfiguration(lobe4);
            cmpConfig.ZOrder = this.zOrder;
            this.ResultingConfiguration = cmpConfig;
        }
    }
}
