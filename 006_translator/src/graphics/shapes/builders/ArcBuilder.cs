/*
 * Turns an ArcConfiguration into an Arc with begin and end points, both radii, the angle and the
 * large-arc and sweep flags.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class ArcBuilder : ShapeBuilder
    {
        public ArcBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            // Any configuration that isn't an ArcConfiguration throws InvalidCastException here.
            ArcConfiguration conf = (ArcConfiguration)Configuration;
            Arc arc = new Arc();

            arc.BeginPoint = conf.BeginPoint;
            arc.EndPoint = conf.EndPoint;

            arc.Angle = conf.Angle;
            arc.XRadius = conf.XRadius;
            arc.YRadius = conf.YRadius;

            arc.IsLargeArc = conf.IsLargeArc;
            arc.IsSweepPositive = conf.IsSweepPositive;

            // A stroke style overwrites the one the new arc already holds only when the
            // configuration supplies one.
            if (conf.StrokeStyle != null)
            {
                arc.StrokeStyle = conf.StrokeStyle;
            }

            arc.Color = conf.Color;

            return arc;
        }
    }
}
