/*
 * Resolves the centre and both axis end points of an oval, orbital or rectangle drawing element.
 * Each point is read from its 3D attribute when present. Otherwise it is derived from the two
 * bounding-box points according to GraphicType, and any other GraphicType leaves the field as it
 * was.
 */
namespace translator.processors.cdxml
{
    using System;
    using translator.graphics.shapes.builders.configurations;
    using utils;
    using System.Collections.Generic;

    public abstract class DrawingElementProcessor<E> : GraphicProcessor<E> where E : translator.Environment
    {
        protected override void Configure()
        {
            base.Configure();
        }

        protected override void calculateBasicAttributes()
        {
            ParsedElement element = this.Element;
            // The centre must be resolved first, because the rectangle axis defaults read this.center.
            if (element.HasAttribute("Center3D"))
            {
                this.center = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("Center3D"), element);
            }
            else
            {
                this.CalculateDefaultCenter();
            }
            if (element.HasAttribute("MajorAxisEnd3D"))
            {
                this.majorAxisEnd = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("MajorAxisEnd3D"), element);
            }
            else
            {
                this.CalculateDefaultMajorAxis();
            }
            if (element.HasAttribute("MinorAxisEnd3D"))
            {
                this.minorAxisEnd = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("MinorAxisEnd3D"), element);
            }
            else
            {
                this.CalculateDefaultMinorAxis();
            }
        }

        /// <summary>
        /// The bounding-box points are parsed again in each default method. An oval or orbital
        /// takes points[1] as its centre. A rectangle takes the midpoint, so points (0,0) and
        /// (10,4) give (5,2).
        /// </summary>
        private void CalculateDefaultCenter()
        {
            List<translator.utils.Point> points = CDXMLProcessor<E>.ParsePoints(this.boundingBoxCoordinates, this.Element);
            if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Oval") || StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Orbital"))
            {
                this.center = points[1];
            }
            else if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Rectangle"))
            {
                double distance = GeometricOperations.Distance(points[1], points[0]);
                double angle = GeometricOperations.Angle(points[1], points[0]);
                this.center = GeometricOperations.Offset(points[1], angle, distance / 2);
            }
        }

        private void CalculateDefaultMajorAxis()
        {
            List<translator.utils.Point> points = CDXMLProcessor<E>.ParsePoints(this.boundingBoxCoordinates, this.Element);
            if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Oval") || StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Orbital"))
            {
                this.majorAxisEnd = points[0];
            }
            else if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Rectangle"))
            {
                // The major axis end is the box edge at points[0].X, level with the centre's
                // height.
                this.majorAxisEnd = new translator.utils.Point(points[0].X, this.center.Y);
            }
        }

        private void CalculateDefaultMinorAxis()
        {
            List<translator.utils.Point> points = CDXMLProcessor<E>.ParsePoints(this.boundingBoxCoordinates, this.Element);
            if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Oval") || StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Orbital"))
            {
                // v runs from the centre to the major axis end. Rotating it by 90 degrees gives
                // the minor axis end: points[0] (10,0) and points[1] (0,0) give (0,10) when no
                // scaling applies.
                Vector v = new Vector(points[0].Substract(points[1]));
                bool useEccentricity = false;
                // Scaling applies when OvalType exists and lacks "Circle", or when OvalType is
                // absent but OrbitalType is present. The minor axis is then
                // DEFAULT_OVAL_ECCENTRICITY times the major length; otherwise the two are equal.
                if (this.Element.HasAttribute("OvalType"))
                {
                    if (!(this.Element.GetAttribute("OvalType").Contains("Circle")))
                    {
                        useEccentricity = true;
                    }
                }
                else if (this.Element.HasAttribute("OrbitalType"))
                {
                    useEccentricity = true;
                }
                if (useEccentricity)
                {
                    v = v.ScaleTo(v.GetLength() * DEFAULT_OVAL_ECCENTRICITY);
                }
                this.minorAxisEnd = new translator.utils.Point(points[1].X - v.Y, points[1].Y + v.X);
            }
            else if (StringUtils.EqualsIgnoreCase(this.Element.GetAttribute("GraphicType"), "Rectangle"))
            {
                // The minor axis end is the box edge at points[1].Y, straight above or below the
                // centre.
                this.minorAxisEnd = new translator.utils.Point(this.center.X, points[1].Y);
            }
        }
    }
}
