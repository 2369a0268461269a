using System;
using System.Collections.Generic;
using System.Drawing;

using translator.utils;
using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
    // SKELETON: to be filled in.
    public class SplineProcessor<E> : DrawingAttributesProcessor<E> where E : translator.Environment
    {
        protected const double DEG_TO_RAD_FACTOR = Math.PI / 180;

        protected string lineType;
        protected string fillType;
        protected string arrowheadHead;
        protected string arrowheadTail;
        protected double dashLength;
        protected translator.graphics.Color fadedColor;
        protected Point shadowDirection;

        public SplineProcessor() { }

        protected override string TypeString { get { throw new NotImplementedException(); } }
        public double DashLength { get { return dashLength; } }
        public translator.graphics.Color FadedColor { get { return fadedColor; } }

        protected Region ConvertSplineToRegion(List<Point> points) { throw new NotImplementedException(); }
        protected double GetMiterLimit(double angle) { throw new NotImplementedException(); }
    }
}
