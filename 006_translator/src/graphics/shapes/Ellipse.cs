using translator.cddom.properties;
using translator.utils;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace translator.graphics.shapes
{
    /// <summary>
    /// Ellipse whose center is stored as point 0 of the shared point list; the radii and rotation
    /// are held separately.
    /// </summary>
    public class Ellipse: Shape
    {
        double myRadiusX;
        double myRadiusY;
        double myRotationAngle;
        
        public Ellipse()
            :
            base()
        {
        }

        /// <summary>
        /// Bounds come from a GDI+ path so that the rotation is taken into account, then widened by
        /// the stroke width on every side.
        /// </summary>
        public override BoundingBox GetBoundingBox()
        {
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            PointF point = new PointF((float)(Center.X - myRadiusX), (float)(Center.Y - myRadiusY));
            // The rectangle's top-left corner is the center less each radius, so the traced ellipse
            // spans from Center minus to Center plus each radius.
            path.AddEllipse(new RectangleF(point, new SizeF((float)myRadiusX * 2,(float)myRadiusY * 2)));

            Matrix matrix = new Matrix();
            // Matrix.RotateAt takes degrees, so the stored angle is passed in as is, turning about
            // the center.
            matrix.RotateAt((float)myRotationAngle, new PointF((float)Center.X, (float)Center.Y));
            path.Transform(matrix);

            RectangleF bounds = path.GetBounds();
            // Example: path bounds at (10, 20), size 40 by 30, stroke 2 give a box at (8, 18),
            // size 44 by 34.
            return new BoundingBox(new translator.utils.Point(bounds.X - StrokeWidth, bounds.Y - StrokeWidth), bounds.Width + (StrokeWidth * 2), bounds.Height + (StrokeWidth * 2));
        }

        public translator.utils.Point Center
        {
            get { return GetPoint(0); }
            set { AddPoint(value, 0); }
        }

        public double RadiusX
        {
            get { return myRadiusX; }
            set { myRadiusX = value; }
        }

        public double RadiusY
        {
            get { return myRadiusY; }
            set { myRadiusY = value; }
        }

        public double RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }
    }
}
