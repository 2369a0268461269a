/*
 * Builds a Spline by building each segment configuration through the factory and adding the
 * results in order, then copying the path-wide fill, stroke, dash, gradient, transform and join
 * settings onto the spline.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class SplineBuilder : ShapeBuilder
    {
        public SplineBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            SplineConfiguration conf = (SplineConfiguration)Configuration;

            Spline toReturn = new Spline();

            toReturn.ZOrder = ((BuilderConfiguration)Configuration).ZOrder;

            // The entry's own builder id, not this loop, decides which builder the factory
            // creates.
            foreach (SegmentConfiguration segment in conf.Segments)
            {
                ShapeBuilder builder = ShapeBuilderFactory.Instance.GetBuilder(segment);

                // The builder keeps a reference to this same configuration, so setting the width
                // after GetBuilder but before Build still reaches the built segment; the spline's
                // width also stays on the configuration afterwards.
                segment.StrokeWidth = conf.StrokeWidth;

                toReturn.AddShape(builder.Build());
            }

            toReturn.Id = conf.Id;
            toReturn.IsFill = conf.IsFill;
            toReturn.IsClosed = conf.IsClosed;
            toReturn.Color = conf.Color;
            toReturn.FillColor = conf.FillColor;
            toReturn.StrokeStyle = conf.StrokeStyle;
            toReturn.StrokeWidth = conf.StrokeWidth;
            toReturn.FillRule = conf.FillRule;
            toReturn.LineCap = conf.LineCap;
            toReturn.IsDashed = conf.IsDashed;
            toReturn.DashLength = conf.DashLength;
            toReturn.IsShaded = conf.IsShaded;
            toReturn.ShapeGradient = conf.ConfigurationGradient;
            toReturn.MoveX = conf.MoveX;
            toReturn.MoveY = conf.MoveY;
            toReturn.LineJoin = conf.LineJoin;
            toReturn.Scale = conf.Scale;
            toReturn.IsTranslate = conf.IsTranslate;
            toReturn.MiterLimit = conf.MiterLimit;

            return toReturn;
        }
    }
}
