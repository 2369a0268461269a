namespace translator.processors.cdxml {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using graphics.shapes.builders.configurations;
    using translator;
    
    public class OrbitalProcessor<E> : GraphicProcessor<E> where E : translator.Environment {
        protected string orbitalType;
        protected string ovalType;
        protected double deltaX;
        protected double deltaY;
        
        protected override string TypeString {
            get {
                return OvalType;
            }
        }
        
        protected string OvalType {
            get {
                string res;
                // A missing OvalType becomes an empty string so TypeString never returns null.
                if (ovalType != null) {
                    res = ovalType;
                }
                else {
                    res = "";
                }
                return res;
            }
            set {
                ovalType = value;
            }
        }
        
        protected override void Configure() {
            base.Configure();
            translator.cdxml.CDXMLEnvironment env = ((translator.cdxml.CDXMLEnvironment)(object)(Environment));
            ParsedElement element = Element;
            // First point of the Orbital is the center of the circle: majorAxisEnd
            // Second point of the Orbital is only used to define the radius of the circle : minorAxisEnd
            if (element.HasAttribute("BoundingBox")) {
                // Only the first two parsed points are read; fewer than two would make the
                // indexing throw.
                List<utils.Point> points = ParsePoints(element.GetAttribute("BoundingBox"), element);
                majorAxisEnd = points[0];
                minorAxisEnd = points[1];
                // Without a Center3D, the lobes of the p, hybrid and d orbitals grow from the
                // second point, the atom.
                if (center == null) {
                    center = points[1];
                }
            }
            if (element.HasAttribute("OvalType")) {
                ovalType = element.GetAttribute("OvalType");
            }
            if (element.HasAttribute("OrbitalType")) {
                orbitalType = element.GetAttribute("OrbitalType");
            }
            // Those values are used to create a Spline of 4 Bezier curves. deltaX and deltaY have fixed values in which a certain factor is applied to create the final deltaX and deltaY
            deltaX = (majorAxisEnd.X - minorAxisEnd.X);
            deltaY = (majorAxisEnd.Y - minorAxisEnd.Y);
            SetAttributesForDrawingElement();
        }
        
        protected override void Process() {
            ParsedElement element = Element;
            // The spline is anchored at minorAxisEnd, and the lobe reaches out by the full delta
            // from it.
            SplineConfiguration configuration = BuildLobeSpline(minorAxisEnd, deltaX, deltaY, false);
            // Matching uses IndexOf, so any type containing "Filled" wins over "Shaded". Every
            // other value, or none, gets a background-color fill with an outline.
            if (orbitalType != null) {
                if (orbitalType.IndexOf("Filled") != -1) {
                    configuration.IsFill = true;
                    // A filled lobe has no stroke, so only the fill color shows.
                    configuration.StrokeWidth = 0;
                }
                else if (orbitalType.IndexOf("Shaded") != -1) {
                    configuration.IsShaded = true;
                    configuration.ConfigurationGradient = graphics.gradients.RadialGradient.GetOvalGradient(Element.Id, Color);
                    configuration.StrokeWidth = lineWidth;
                }
                else {
                    configuration.IsFill = true;
                    configuration.FillColor = backgroundColor;
                    configuration.StrokeWidth = lineWidth;
                }
            }
            else {
                configuration.IsFill = true;
                configuration.FillColor = backgroundColor;
                configuration.StrokeWidth = lineWidth;
            }
            configuration.Id = element.Id;
            configuration.Color = color;
            configuration.ZOrder = zOrder;
            ResultingConfiguration = configuration;
        }
        
        // Build a Spline composed of Bezier curves
        protected SplineConfiguration BuildLobeSpline(utils.Point center, double deltaX, double deltaY, bool dxyOrbital) {
            // Example of Orbital element CDXML encoding: <graphic id="... " BoundingBox="383.61 227.62 401.53 243.21" Z="... " GraphicType="Orbital" OvalType="Circle" 
            // OrbitalType="ss" />
            // The cdxml is not specific on how to encode those parameters, so we have to use magic numbers
            utils.Point x1diff;
            utils.Point x1extra;
            utils.Point y2extra;
            utils.Point xextra;
            utils.Point yextra;
            utils.Point y3;
            List<utils.Point> points = new List<utils.Point>();
            // The flag only swaps the near-center offsets; xextra, yextra and y3 below are shared
            // by both shapes.
            if (dxyOrbital) {
                x1diff = new utils.Point();
                x1extra = new utils.Point((deltaY * 0.35228), (deltaX * -0.35228));
                y2extra = new utils.Point((deltaX * 0.35741), (deltaY * 0.35741));
            }
            else {
                // Offsets built as (deltaY, -deltaX) are perpendicular to the center-to-radius
                // direction, so they widen the lobe sideways while (deltaX, deltaY) terms push it
                // outward.
                x1diff = new utils.Point((deltaY * 0.15625), (deltaX * -0.15625));
                x1extra = new utils.Point((deltaY * 0.29124), (deltaX * -0.29124));
                y2extra = new utils.Point((deltaX * 0.51), (deltaY * 0.51));
            }
            xextra = new utils.Point((deltaX * 0.6675), (deltaY * 0.6675));
            yextra = new utils.Point((deltaX * 0.86), (deltaY * 0.86));
            // y3 is a quarter of the perpendicular span, placing the control points on either side
            // of the far tip x2. Example: delta (8, 6) gives y3 = (1.5, -2).
            y3 = new utils.Point((deltaY / 4), (-deltaX / 4));
            // END OF MAGIC numbers
            utils.Point max = new utils.Point(deltaX, deltaY);
            //begin start of first lobe in clockwise
            // x = -1
            points.Add(center.Substract(x1diff));
            // x0
            points.Add(center);
            // x1
            points.Add(center.Add(x1diff));
            // bottom left lobe
            utils.Point x1left = center.Add(x1extra);
            // y1left
            points.Add(x1left.Add(y2extra));
            //// y2
            points.Add(x1left.Add(xextra));
            //// y3
            points.Add(x1left.Add(yextra));
            // x2
            utils.Point x2 = center.Add(max);
            //// y3
            points.Add(x2.Add(y3));
            // x3
            points.Add(x2);
            //// y4
            points.Add(x2.Substract(y3));
            // top right lobe
            utils.Point x1right = center.Substract(x1extra);
            // y2right
            points.Add(x1right.Add(yextra));
            // y2right
            points.Add(x1right.Add(xextra));
            // y3right
            points.Add(x1right.Add(y2extra));
            // Create last node duplicated for closure
            // x0
            points.Add(points[0]);
            // x1
            points.Add(points[1]);
            // x2
            points.Add(points[2]);
            // The first three points are appended again so the Bezier chain wraps through the
            // center and the outline joins without a corner.
            SplineConfiguration res = BuildSplineBeziers(points);
            res.IsClosed = true;
            return res;
        }
        
        /// <summary>
        /// Fields are reset so nothing from one element leaks into the next one processed.
        /// </summary>
        protected override void Cleanup() {
            ovalType = null;
            orbitalType = null;
            deltaX = 0;
            deltaY = 0;
            base.Cleanup();
        }
    }
}
