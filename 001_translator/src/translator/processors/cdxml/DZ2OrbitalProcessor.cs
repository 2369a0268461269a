/*
 * Builds the drawing configuration for an orbital made of two opposite lobes plus a collar spline
 * around the centre. The orbitalType prefix picks which part carries the orbital colour:
 * "dz2Minus" colours the lobes and "dz2Plus" colours the collar. Any part that is not coloured is
 * stroked at the line width and filled with the background colour. Within a coloured part,
 * "Filled" anywhere in the type gives a solid fill with zero stroke width; otherwise it gets a
 * radial gradient and a stroke. The three splines are wrapped in one CompositeShapeConfiguration
 * named "Orbital" plus the element id.
 */
namespace translator.processors.cdxml
{
    using System;
    using translator.graphics.shapes.builders.configurations;
    using System.Collections.Generic;
    using utils;
    using translator.graphics.gradients;

    public class DZ2OrbitalProcessor<E> : OrbitalProcessor<E> where E : translator.Environment
    {
        public DZ2OrbitalProcessor() {}

        protected override void Process()
        {
            ParsedElement element = Element;
            // The lobes are built with the final flag false, and lobe2 uses the negated deltas so
            // that it mirrors lobe1 through the centre.
            SplineConfiguration lobe1 = this.BuildLobeSpline(this.center, this.deltaX, this.deltaY, false);              
            SplineConfiguration lobe2 = this.BuildLobeSpline(this.center, -this.deltaX, -this.deltaY, false);
            // The two prefix tests cannot both match, so at most one of lobes and collar is
            // coloured. A type with neither prefix leaves all three background-filled.
            if (this.orbitalType.StartsWith("dz2Minus"))
            {
                if (this.orbitalType.IndexOf("Filled") == -1)
                {
                    lobe1.IsShaded = true;
                    lobe1.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
                    lobe2.IsShaded = true;
                    lobe2.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
                    lobe1.StrokeWidth = this.lineWidth;
                    lobe2.StrokeWidth = this.lineWidth;
                }
                else
                {
                    lobe1.IsFill = true;
                    lobe2.IsFill = true;
                    lobe1.FillColor = this.color;
                    lobe2.FillColor = this.color;
                    lobe1.StrokeWidth = 0;
                    lobe2.StrokeWidth = 0;
                }
            }
            else
            {
                lobe1.StrokeWidth = this.lineWidth;
                lobe2.StrokeWidth = this.lineWidth;
                lobe1.IsFill = true;
                lobe2.IsFill = true;
                lobe1.FillColor = this.backgroundColor;
                lobe2.FillColor = this.backgroundColor;
            }
            lobe1.Color = this.color;
            lobe2.Color = this.color;
            lobe1.ZOrder = this.zOrder;
            lobe2.ZOrder = this.zOrder;

            // The collar is given the negated deltas, the same as lobe2.
            SplineConfiguration lobe3 = this.BuildDZ2CollarSpline(this.center, -this.deltaX, -this.deltaY);
            if (this.orbitalType.StartsWith("dz2Plus"))
            {
                if (this.orbitalType.IndexOf("Filled") == -1)
                {
                    lobe3.IsShaded = true;
                    lobe3.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
                    lobe3.StrokeWidth = this.lineWidth;
                }
                else
                {
                    lobe3.IsFill = true;
                    lobe3.FillColor = this.color;
                    lobe3.StrokeWidth = 0;
                }
            }
            else
            {
                lobe3.StrokeWidth = this.lineWidth;
                lobe3.IsFill = true;
                lobe3.FillColor = this.backgroundColor;
            }
            lobe3.Color = this.color;

            lobe1.Id = element.Id;
            lobe2.Id = element.Id;
            lobe3.Id = element.Id;

            CompositeShapeConfiguration cmpConfig = new CompositeShapeConfiguration("Orbital" + element.Id, new List<IShapeBuilderConfiguration>());
            cmpConfig.AddConfiguration(lobe1);
            cmpConfig.AddConfiguration(lobe2);
            cmpConfig.AddConfiguration(lobe3);
            cmpConfig.ZOrder = this.zOrder;
            this.ResultingConfiguration = cmpConfig;
        }

        /// <summary>
        /// Maps each dz2Collar point p to center + p.Y·(deltaX, deltaY) + p.X·(deltaY, −deltaX), so
        /// p.Y runs along the delta direction and p.X along its perpendicular. Example: centre
        /// (0,0), deltas (−10, 0) and p (0.44556, 0) give (0, 4.4556).
        /// </summary>
        protected virtual SplineConfiguration BuildDZ2CollarSpline(translator.utils.Point center, double deltaX, double deltaY)
        {
            List<translator.utils.Point> points = new List<translator.utils.Point>();
            foreach (translator.utils.Point p in DZ2OrbitalProcessor<E>.dz2Collar)
            {
                points.Add(new translator.utils.Point(center.X + deltaX * p.Y + deltaY * p.X, center.Y + deltaY * p.Y - deltaX * p.X));
            }

            // The first three transformed points are appended again, so the list wraps past its
            // start before the result is marked closed. This needs at least three table entries.
            points.Add(points[0]);
            points.Add(points[1]);
            points.Add(points[2]);

            SplineConfiguration config = this.BuildSplineBeziers(points);
            config.IsClosed = true;
            return config;
        }

        /// <summary>
        /// Unit-scale points in (across, along) order, scaled by the deltas in
        /// BuildDZ2CollarSpline. Repeated entries are kept as listed.
        /// </summary>
        static translator.utils.Point[] dz2Collar = { 
            new translator.utils.Point(-0.44556,-0.07935), 
            new translator.utils.Point(-0.44556,0), 
            new translator.utils.Point(-0.44556,0.09918), 
            new translator.utils.Point(-0.14343,0.13733), 
            new translator.utils.Point(0,0.13733), 
            new translator.utils.Point(0.14343,0.13733), 
            new translator.utils.Point(0.44556,0.09918), 
            new translator.utils.Point(0.44556,0), 
            new translator.utils.Point(0.44556,-0.07935), 
            new translator.utils.Point(0.22125,-0.12207), 
            new translator.utils.Point(0.14038,-0.12665), 
            new translator.utils.Point(0.14038,-0.12665), 
            new translator.utils.Point(0.14038,-0.12665), 
            new translator.utils.Point(0.14038,-0.12665), 
            new translator.utils.Point(0.10681,-0.07935), 
            new translator.utils.Point(0.07019,0), 
            new translator.utils.Point(0,0), 
            new translator.utils.Point(-0.07019,0), 
            new translator.utils.Point(-0.10681,-0.07935), 
            new translator.utils.Point(-0.14038,-0.12665), 
            new translator.utils.Point(-0.14038,-0.12665), 
            new translator.utils.Point(-0.14038,-0.12665), 
            new translator.utils.Point(-0.14038,-0.12665), 
            new translator.utils.Point(-0.22125,-0.12207)};
    }
}
