/*
 * Draws a rectangle with rounded corners as one composite shape configuration. Configure fixes the
 * corner radius. Process converts the inherited four corner points into sixteen points, four per
 * corner (two endpoints and two Bézier control points), and builds from them an outline of four
 * straight sides joined by four cubic curves. That outline feeds the faded, shaded and stroked
 * layers. The shadow is made by turning both the outline and an offset copy into System.Drawing
 * regions and filling their difference. The sixteen-point list lives in a field from Process until
 * Cleanup sets it to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using translator.cdxml;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using System.Drawing.Drawing2D;
using GdiPlusHelper.Dom;
using Point = translator.utils.Point;
using Color = translator.graphics.Color;

namespace translator.processors.cdxml {

    public class RoundedRectangleProcess<E> : CommonRectangleProcessor<E> where E : Environment {

        /// <summary>
        /// Used when the element has no CornerRadius attribute; unlike the attribute path, it is
        /// not scaled by LineWidth.
        /// </summary>
        private const double DEFAULT_CORNER_RADIUS = 6;
        /// <summary>
        /// The CornerRadius attribute is divided by this and multiplied by LineWidth, so a value of
        /// 100 gives exactly one line width.
        /// </summary>
        private const double CORNER_RADIUS_SCALE_FACTOR = 100;
        /// <summary>
        /// Sets how far each control point lies from its curve endpoint toward the corner, as a
        /// fraction of the clamped radius.
        /// </summary>
        private const double CONTROL_POINTS_SCALE = .55197;
        /// <summary>
        /// Index into the four inherited corner points, which this class reads in top-left,
        /// top-right, bottom-right, bottom-left order.
        /// </summary>
        private const int TOP_LEFT = 0;
        private const int TOP_RIGHT = 1;
        private const int BOTTOM_RIGHT = 2;
        private const int BOTTOM_LEFT = 3;
        /// <summary>
        /// Slots in the sixteen-point list. Each corner holds, in order, the endpoint where its
        /// curve starts, two control points, and the endpoint where it ends. Corners run top-left,
        /// top-right, bottom-right, bottom-left. Slot 4k+3 of one corner and slot 4k+4 of the next
        /// (with 15 wrapping to 0) are the two ends of the straight side between them.
        /// </summary>
        private const int TOP_LEFT_POINT_1 = 0;
        private const int TOP_LEFT_CONTROL_POINT_1 = 1;
        private const int TOP_LEFT_CONTROL_POINT_2 = 2;
        private const int TOP_LEFT_POINT_2 = 3;
        private const int TOP_RIGHT_POINT_1 = 4;
        private const int TOP_RIGHT_CONTROL_POINT_1 = 5;
        private const int TOP_RIGHT_CONTROL_POINT_2 = 6;
        private const int TOP_RIGHT_POINT_2 = 7;
        private const int BOTTOM_RIGHT_POINT_1 = 8;
        private const int BOTTOM_RIGHT_CONTROL_POINT_1 = 9;
        private const int BOTTOM_RIGHT_CONTROL_POINT_2 = 10;
        private const int BOTTOM_RIGHT_POINT_2 = 11;
        private const int BOTTOM_LEFT_POINT_1 = 12;
        private const int BOTTOM_LEFT_CONTROL_POINT_1 = 13;
        private const int BOTTOM_LEFT_CONTROL_POINT_2 = 14;
        private const int BOTTOM_LEFT_POINT_2 = 15;
        /// <summary>
        /// Set by Configure and read by CalculateRoundedPoints as the wanted radius before
        /// clamping; Cleanup resets it to 0.
        /// </summary>
        private double cornerRadius;
        /// <summary>
        /// Holds the sixteen points from the latest Process call; Cleanup sets it to null, so it is
        /// only usable between Process and Cleanup.
        /// </summary>
        private List<Point> roundedRectanglePoints = new List<Point>();

        public RoundedRectangleProcess()
            : base() {
        }

        protected override void Configure() {
            base.Configure();

            if (Element.HasAttribute("CornerRadius") == true) {
                // For example, CornerRadius 300 with LineWidth 2 gives 300 / 100 * 2 = 6.
                // double.Parse uses the current culture and throws on text that is not a number.
                this.cornerRadius = (double.Parse(Element.GetAttribute("CornerRadius")) /
                                    CORNER_RADIUS_SCALE_FACTOR) * LineWidth;
            }
            else {
                this.cornerRadius = DEFAULT_CORNER_RADIUS;
            }
        }

        protected override void Cleanup() {
            cornerRadius = 0;
            roundedRectanglePoints = null;
            base.Cleanup();
        }

        protected override void Process() {
            IShapeBuilderConfiguration cfg = null;
            SplineConfiguration splineCfg = null;
            List<IShapeBuilderConfiguration> configs =
                new List<IShapeBuilderConfiguration>();
            List<SegmentConfiguration> roundedSplines;
            ParsedElement el = Element;
            // cdxml is null when Environment is not a CDXMLEnvironment; only the shadow branch
            // dereferences it.
            CDXMLEnvironment cdxml = Environment as CDXMLEnvironment;

            // Rounding comes first because the splines, the faded and shaded layers and the shadow
            // all start from these sixteen points.
            roundedRectanglePoints = CalculateRoundedPoints(RectanglePoints);
            roundedSplines = CalculateRoundedSplines(roundedRectanglePoints);

            // The same segment list is passed to the outline, faded and shaded layers, so all
            // three follow one rounded outline.
            splineCfg = new SplineConfiguration(roundedSplines);

            if (Shadowed) {
                List<Point> shadowRectanglePoints;
                Region shadowRectangleRegion;
                Region rectangleRegion;
                SplineConfiguration fadedConfig;

                //draw the shadow
                shadowRectanglePoints =
                    GetShadowRectangle(roundedRectanglePoints,
                                       shadowDirection,
                                       majorAxisEnd,
                                       minorAxisEnd);

                // ConvertRoundedRectangleToRegion reads slots up to 15, so the shadow points are
                // used as if GetShadowRectangle keeps the sixteen-point layout and order.
                rectangleRegion =
                    ConvertRoundedRectangleToRegion(roundedRectanglePoints);
                shadowRectangleRegion =
                    ConvertRoundedRectangleToRegion(shadowRectanglePoints);
                // Exclude keeps only the part of the shadow outline that lies outside the rounded
                // rectangle, so the filled shadow does not cover it.
                shadowRectangleRegion.Exclude(rectangleRegion);

                // The leftover region is turned back into segments by the environment's
                // CreateConfigurationFromRegion, not by a helper in this class.
                fadedConfig =
                    new SplineConfiguration(cdxml.CreateConfigurationFromRegion(
                                            shadowRectangleRegion));
                fadedConfig.Color = Color.FadeRGB(Color, 25);
                fadedConfig.IsFill = true;

                configs.Add(fadedConfig);
            }

            //draw the faded rectangle
            if (Faded) {
                SplineConfiguration fadedConfig =
                    new SplineConfiguration(roundedSplines);
                fadedConfig.Color = FadedColor;
                fadedConfig.IsFill = true;
                configs.Add(fadedConfig);
            }

            if (Shaded) {
                SplineConfiguration shadedConfig =
                    new SplineConfiguration(roundedSplines);
                shadedConfig.Color = Color;
                shadedConfig.IsShaded = true;
                shadedConfig.ConfigurationGradient =
                    RadialGradient.GetOvalGradient(el.Id, Color);
                shadedConfig.Id = "RoundedRectangle";
                configs.Add(shadedConfig);
            }

            splineCfg.StrokeWidth = Width;
            splineCfg.Color = Color;
            splineCfg.IsDashed = Dashed;
            splineCfg.DashLength = HashSpacing;
            splineCfg.IsFill = Filled;
            configs.Add(splineCfg);

            // The composite is named Rectangle and carries ZOrder for every layer; the stroked
            // outline is its last entry.
            cfg = new CompositeShapeConfiguration("Rectangle", configs);
            (cfg as CompositeShapeConfiguration).ZOrder = ZOrder;
            ResultingConfiguration = cfg;
        }

        /// <summary>
        /// Directions come from the top-left corner only: originTheta follows the top side and
        /// normalTheta the left side. Both are reused at the other corners, with the sign flipped
        /// where a step runs back toward the rectangle, which relies on opposite sides being
        /// parallel. Working with angles rather than plain x and y lets the same code handle a
        /// rotated rectangle.
        /// </summary>
        private List<Point> CalculateRoundedPoints(List<Point> rectanglePoint) {
            List<Point> roundedRectanglePoints = new List<Point>();
            Point tl_1, tl_2, tl_c1, tl_c2, tr_1, tr_2, tr_c1, tr_c2;  //top
            Point br_1, br_2, br_c1, br_c2, bl_1, bl_2, bl_c1, bl_c2;  //bottom
            double originTheta = GeometricOperations.Angle(rectanglePoint[TOP_LEFT],
                                                           rectanglePoint[TOP_RIGHT]);
            double normalTheta = GeometricOperations.Angle(rectanglePoint[TOP_LEFT],
                                                           rectanglePoint[BOTTOM_LEFT]);
            double xRadius = cornerRadius;
            double yRadius = cornerRadius;
            double xDistance = GeometricOperations.Distance(rectanglePoint[TOP_LEFT],
                                                            rectanglePoint[TOP_RIGHT]);
            double yDistance = GeometricOperations.Distance(rectanglePoint[TOP_LEFT],
                                                           rectanglePoint[BOTTOM_LEFT]);

            // Each radius is capped at half its side so the two corners on one side cannot
            // overlap. With cornerRadius 6, a top side of 20 keeps xRadius 6, and a left side of
            // 10 gives yRadius 5. A zero-length side gives radius 0, which collapses that corner's
            // points onto the corner.
            if ((xDistance / 2) < cornerRadius) {
                xRadius = xDistance / 2;
            }

            if ((yDistance / 2) < cornerRadius) {
                yRadius = yDistance / 2;
            }

            // With xRadius 6 this is about 3.31, so the top-left corner's control point on the top
            // side sits 6 - 3.31 = 2.69 from the corner, while its endpoint sits 6 from it.
            double xControlPointRadius = CONTROL_POINTS_SCALE * xRadius;
            double yControlPointRadius = CONTROL_POINTS_SCALE * yRadius;

            // Top-left corner: tl_1 lies yRadius from the corner toward the bottom-left and tl_c2
            // lies xRadius toward the top-right, while tl_2 and tl_c1 are the control points
            // between them.
            tl_1 = GeometricOperations.Offset(rectanglePoint[TOP_LEFT],
                                              normalTheta,
                                              yRadius);
            tl_2 = GeometricOperations.Offset(rectanglePoint[TOP_LEFT],
                                              normalTheta,
                                              yRadius - yControlPointRadius);
            tl_c1 = GeometricOperations.Offset(rectanglePoint[TOP_LEFT],
                                               originTheta,
                                               xRadius - xControlPointRadius);
            tl_c2 = GeometricOperations.Offset(rectanglePoint[TOP_LEFT],
                                               originTheta,
                                               xRadius);
            // At the right-hand corners the offsets along originTheta are negative, stepping back
            // from the right side toward the left.
            tr_1 = GeometricOperations.Offset(rectanglePoint[TOP_RIGHT],
                                              originTheta,
                                              -xRadius);
            tr_2 = GeometricOperations.Offset(rectanglePoint[TOP_RIGHT],
                                              originTheta,
                                              -xRadius + xControlPointRadius);
            tr_c1 = GeometricOperations.Offset(rectanglePoint[TOP_RIGHT],
                                               normalTheta,
                                               yRadius - yControlPointRadius);
            tr_c2 = GeometricOperations.Offset(rectanglePoint[TOP_RIGHT],
                                               normalTheta,
                                               yRadius);

            // The bottom corners step back up the sides with negative offsets along normalTheta.
            br_1 = GeometricOperations.Offset(rectanglePoint[BOTTOM_RIGHT],
                                              normalTheta,
                                              -yRadius);
            br_2 = GeometricOperations.Offset(rectanglePoint[BOTTOM_RIGHT],
                                              normalTheta,
                                              -yRadius + yControlPointRadius);
            br_c1 = GeometricOperations.Offset(rectanglePoint[BOTTOM_RIGHT],
                                               originTheta,
                                               -xRadius + xControlPointRadius);
            br_c2 = GeometricOperations.Offset(rectanglePoint[BOTTOM_RIGHT],
                                               originTheta,
                                               -xRadius);

            bl_1 = GeometricOperations.Offset(rectanglePoint[BOTTOM_LEFT],
                                              originTheta,
                                              xRadius);
            bl_2 = GeometricOperations.Offset(rectanglePoint[BOTTOM_LEFT],
                                              originTheta,
                                              xRadius - xControlPointRadius);
            bl_c1 = GeometricOperations.Offset(rectanglePoint[BOTTOM_LEFT],
                                               normalTheta,
                                               -yRadius + yControlPointRadius);
            bl_c2 = GeometricOperations.Offset(rectanglePoint[BOTTOM_LEFT],
                                               normalTheta,
                                               -yRadius);

            // The add order fixes each point's slot. For top-left, tl_1 goes to slot 0, tl_2 to 1,
            // tl_c1 to 2 and tl_c2 to 3, and the other corners follow the same pattern. The slot
            // constants, not the local names, tell endpoints from control points.
            roundedRectanglePoints.Add(tl_1);
            roundedRectanglePoints.Add(tl_2);
            roundedRectanglePoints.Add(tl_c1);
            roundedRectanglePoints.Add(tl_c2);
            roundedRectanglePoints.Add(tr_1);
            roundedRectanglePoints.Add(tr_2);
            roundedRectanglePoints.Add(tr_c1);
            roundedRectanglePoints.Add(tr_c2);
            roundedRectanglePoints.Add(br_1);
            roundedRectanglePoints.Add(br_2);
            roundedRectanglePoints.Add(br_c1);
            roundedRectanglePoints.Add(br_c2);
            roundedRectanglePoints.Add(bl_1);
            roundedRectanglePoints.Add(bl_2);
            roundedRectanglePoints.Add(bl_c1);
            roundedRectanglePoints.Add(bl_c2);

            return roundedRectanglePoints;
        }

        /// <summary>
        /// Pieces are added in the order top side, top-right curve, right side, bottom-right curve,
        /// bottom side, bottom-left curve, left side, top-left curve. The last curve ends where the
        /// first side starts. CubicCurveConfiguration takes both endpoints first and then both
        /// control points.
        /// </summary>
        private List<SegmentConfiguration> CalculateRoundedSplines(List<Point> roundedPoints) {
            List<SegmentConfiguration> configs = new List<SegmentConfiguration>();

            configs.Add(new SegmentConfiguration(roundedPoints[TOP_LEFT_POINT_2],
                                                 roundedPoints[TOP_RIGHT_POINT_1]));
            configs.Add(new CubicCurveConfiguration(roundedPoints[TOP_RIGHT_POINT_1],
                                                    roundedPoints[TOP_RIGHT_POINT_2],
                                                    roundedPoints[TOP_RIGHT_CONTROL_POINT_1],
                                                    roundedPoints[TOP_RIGHT_CONTROL_POINT_2]));

            configs.Add(new SegmentConfiguration(roundedPoints[TOP_RIGHT_POINT_2],
                                                 roundedPoints[BOTTOM_RIGHT_POINT_1]));
            configs.Add(new CubicCurveConfiguration(roundedPoints[BOTTOM_RIGHT_POINT_1],
                                                    roundedPoints[BOTTOM_RIGHT_POINT_2],
                                                    roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_1],
                                                    roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_2]));

            configs.Add(new SegmentConfiguration(roundedPoints[BOTTOM_RIGHT_POINT_2],
                                                 roundedPoints[BOTTOM_LEFT_POINT_1]));
            configs.Add(new CubicCurveConfiguration(roundedPoints[BOTTOM_LEFT_POINT_1],
                                                    roundedPoints[BOTTOM_LEFT_POINT_2],
                                                    roundedPoints[BOTTOM_LEFT_CONTROL_POINT_1],
                                                    roundedPoints[BOTTOM_LEFT_CONTROL_POINT_2]));

            configs.Add(new SegmentConfiguration(roundedPoints[BOTTOM_LEFT_POINT_2],
                                                 roundedPoints[TOP_LEFT_POINT_1]));
            configs.Add(new CubicCurveConfiguration(roundedPoints[TOP_LEFT_POINT_1],
                                                    roundedPoints[TOP_LEFT_POINT_2],
                                                    roundedPoints[TOP_LEFT_CONTROL_POINT_1],
                                                    roundedPoints[TOP_LEFT_CONTROL_POINT_2]));

            return configs;
        }

        /// <summary>
        /// Rebuilds the same outline as a GraphicsPath for region operations, casting each double
        /// to float. Each piece starts from path.GetLastPoint(), so it joins exactly where the
        /// previous piece ended. AddBezier here takes start, first control, second control and end,
        /// which differs from the argument order used in CalculateRoundedSplines.
        /// </summary>
        private Region ConvertRoundedRectangleToRegion(List<Point> roundedPoints) {
            Region result = null;
            GraphicsPath path = new GraphicsPath();

            path.AddLine(new PointF((float)roundedPoints[TOP_LEFT_POINT_2].X,
                                    (float)roundedPoints[TOP_LEFT_POINT_2].Y),
                         new PointF((float)roundedPoints[TOP_RIGHT_POINT_1].X,
                                    (float)roundedPoints[TOP_RIGHT_POINT_1].Y));
            path.AddBezier(path.GetLastPoint(),
                           new PointF((float)roundedPoints[TOP_RIGHT_CONTROL_POINT_1].X,
                                      (float)roundedPoints[TOP_RIGHT_CONTROL_POINT_1].Y),
                           new PointF((float)roundedPoints[TOP_RIGHT_CONTROL_POINT_2].X,
                                      (float)roundedPoints[TOP_RIGHT_CONTROL_POINT_2].Y),
                           new PointF((float)roundedPoints[TOP_RIGHT_POINT_2].X,
                                      (float)roundedPoints[TOP_RIGHT_POINT_2].Y));
            path.AddLine(path.GetLastPoint(),
                         new PointF((float)roundedPoints[BOTTOM_RIGHT_POINT_1].X,
                                    (float)roundedPoints[BOTTOM_RIGHT_POINT_1].Y));
            path.AddBezier(path.GetLastPoint(),
                           new PointF((float)roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_1].X,
                                      (float)roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_1].Y),
                           new PointF((float)roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_2].X,
                                      (float)roundedPoints[BOTTOM_RIGHT_CONTROL_POINT_2].Y),
                           new PointF((float)roundedPoints[BOTTOM_RIGHT_POINT_2].X,
                                      (float)roundedPoints[BOTTOM_RIGHT_POINT_2].Y));
            path.AddLine(path.GetLastPoint(),
                         new PointF((float)roundedPoints[BOTTOM_LEFT_POINT_1].X,
                                      (float)roundedPoints[BOTTOM_LEFT_POINT_1].Y));
            path.AddBezier(path.GetLastPoint(),
                           new PointF((float)roundedPoints[BOTTOM_LEFT_CONTROL_POINT_1].X,
                                      (float)roundedPoints[BOTTOM_LEFT_CONTROL_POINT_1].Y),
                           new PointF((float)roundedPoints[BOTTOM_LEFT_CONTROL_POINT_2].X,
                                      (float)roundedPoints[BOTTOM_LEFT_CONTROL_POINT_2].Y),
                           new PointF((float)roundedPoints[BOTTOM_LEFT_POINT_2].X,
                                      (float)roundedPoints[BOTTOM_LEFT_POINT_2].Y));
            path.AddLine(path.GetLastPoint(),
                         new PointF((float)roundedPoints[TOP_LEFT_POINT_1].X,
                                    (float)roundedPoints[TOP_LEFT_POINT_1].Y));
            path.AddBezier(path.GetLastPoint(),
                           new PointF((float)roundedPoints[TOP_LEFT_CONTROL_POINT_1].X,
                                      (float)roundedPoints[TOP_LEFT_CONTROL_POINT_1].Y),
                           new PointF((float)roundedPoints[TOP_LEFT_CONTROL_POINT_2].X,
                                      (float)roundedPoints[TOP_LEFT_CONTROL_POINT_2].Y),
                           new PointF((float)roundedPoints[TOP_LEFT_POINT_2].X,
                                      (float)roundedPoints[TOP_LEFT_POINT_2].Y));

            // The last arc already ends where the first line starts; the figure is still closed
            // explicitly, because libgdiplus gives an open figure an empty region.
            path.CloseFigure();
            result = new Region(path);

            return result;
        }
    }
}
