/*
 * Turns a rectangle element into one composite shape configuration with up to four layers, all
 * built from the inherited corner points and flags. When Shadowed is set, an offset shadow
 * rectangle is built, the rectangle's own area is cut out of it, and the remainder is filled.
 * Faded and Shaded each add a filled layer over the same corners, one with FadedColor and one with
 * a radial gradient. The stroked outline, carrying width, dash and fill settings, is always
 * appended last. CreateConfigurationFromRectangleRegion turns the shadow region back into straight
 * segments by walking the points of the region's path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using translator.graphics;
using translator.utils;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using System.Diagnostics;
using GdiPlusHelper.Dom;
using Point = translator.utils.Point;
using Color = translator.graphics.Color;

namespace translator.processors.cdxml {
    public class RectangleProcessor<E> : CommonRectangleProcessor<E> where E : Environment {

        public RectangleProcessor()
            : base() {
        }

        protected override void Process() {
            IShapeBuilderConfiguration cfg = null;
            SplineConfiguration splineCfg = null;
            List<IShapeBuilderConfiguration> configs =
                new List<IShapeBuilderConfiguration>();
            ParsedElement el = Element;

            splineCfg = new SplineConfiguration(RectanglePoints, true);

            if (Shadowed) {
                List<Point> shadowRectanglePoints;
                Region shadowRectangleRegion;
                Region rectangleRegion;
                SplineConfiguration fadedConfig;

                //draw the shadow
                shadowRectanglePoints = GetShadowRectangle(RectanglePoints,
                                                           shadowDirection,
                                                           majorAxisEnd,
                                                           minorAxisEnd);
                shadowRectangleRegion = ConvertRectangleToRegion(shadowRectanglePoints);
                rectangleRegion = ConvertRectangleToRegion(RectanglePoints);
                // Exclude leaves only the part of the shadow rectangle that lies outside the
                // rectangle, so the filled shadow never covers the rectangle's own area.
                shadowRectangleRegion.Exclude(rectangleRegion);

                fadedConfig = new SplineConfiguration(CreateConfigurationFromRectangleRegion(shadowRectangleRegion));
                // The shadow uses FadeRGB of the stroke colour with 25, not FadedColor, which only
                // the Faded layer uses.
                fadedConfig.Color = Color.FadeRGB(Color, 25);
                fadedConfig.IsFill = true;

                configs.Add(fadedConfig);
            }

            //draw the faded rectangle
            if (Faded) {
                SplineConfiguration fadedConfig =
                    new SplineConfiguration(RectanglePoints, true);
                fadedConfig.Color = FadedColor;
                fadedConfig.IsFill = true;
                configs.Add(fadedConfig);
            }

            if (Shaded) {
                SplineConfiguration shadedConfig =
                    new SplineConfiguration(RectanglePoints, true);
                shadedConfig.Color = Color;
                shadedConfig.IsShaded = true;
                shadedConfig.ConfigurationGradient =
                    RadialGradient.GetOvalGradient(el.Id, Color);
                shadedConfig.Id = "Rectangle";
                configs.Add(shadedConfig);
            }

            splineCfg.StrokeWidth = Width;
            splineCfg.Color = Color;
            splineCfg.IsDashed = Dashed;
            splineCfg.DashLength = HashSpacing;
            splineCfg.IsFill = Filled;
            configs.Add(splineCfg);

            // The z-order is set on the composite as a whole, not on each layer inside it.
            cfg = new CompositeShapeConfiguration("Rectangle", configs);
            (cfg as CompositeShapeConfiguration).ZOrder = zOrder;
            ResultingConfiguration = cfg;
        }

        /// <summary>
        /// Emits one segment per path point, in path order: for n points the list holds n segments,
        /// the first joining the first point to itself and each later one joining point i-1 to
        /// point i. With points A, B, C the result is A-A, A-B, B-C.
        /// </summary>
        protected List<SegmentConfiguration> CreateConfigurationFromRectangleRegion(Region bondArea) {
            RegionToGraphicsPath converter = new RegionToGraphicsPath(bondArea);
            System.Drawing.Drawing2D.GraphicsPath converted =
                converter.GetGraphicsPath();

            List<SegmentConfiguration> configs = new List<SegmentConfiguration>();
            PointF[] points = converted.PathPoints;
            int count = converted.PathPoints.Length;
            Point p1 = new Point(points[0].X, points[0].Y);
            bool firstPass = true;

            if (converted.PointCount > 0) {
                for (int i = 0; i < count; i++) {
                    if (firstPass) {
                        configs.Add(new SegmentConfiguration(p1,
                                            new Point(points[i].X, points[i].Y)));
                        firstPass = false;
                    }
                    else {
                        // Every later segment starts at the previous point of the path.
                        Point lp = new Point(points[i - 1].X, points[i - 1].Y);
                        configs.Add(new SegmentConfiguration(lp,
                                            new Point(points[i].X, points[i].Y)));
                    }
                }
            }

            return configs;
        }
    }
}
