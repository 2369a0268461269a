/*
 * Builds an Ellipse from an EllipseConfiguration, copying center, both radii, rotation, fill flag,
 * stroke color, style and width, dash settings and z-order.
 */
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class EllipseBuilder : ShapeBuilder
    {
        public EllipseBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            Ellipse toReturn = new Ellipse();
            toReturn.ZOrder = ((BuilderConfiguration)Configuration).ZOrder;
            EllipseConfiguration conf = (EllipseConfiguration) Configuration;

            toReturn.Center = conf.Center;
            toReturn.RadiusX = conf.RadiusX;
            toReturn.RadiusY = conf.RadiusY;
            toReturn.IsFill = conf.IsFill;
            toReturn.Color = conf.Color;
            toReturn.StrokeStyle = conf.StrokeStyle;
            // StrokeWidth and RotationAngle feed Ellipse.GetBoundingBox, which rotates the traced
            // ellipse by that many degrees about the center and pads the result by the stroke
            // width on every side.
            toReturn.StrokeWidth = conf.StrokeWidth;
            toReturn.IsDashed = conf.IsDashed;
            toReturn.DashLength = conf.DashLength;
            toReturn.RotationAngle = conf.RotationAngle;

            return toReturn;
        }
    }
}
