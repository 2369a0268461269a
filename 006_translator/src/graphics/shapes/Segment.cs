using translator.cddom.properties;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.graphics.shapes
{
    /// <summary>
    /// Straight segment whose two ends are points 0 and 1 of the shared point list.
    /// </summary>
    public class Segment : Shape
    {
        private bool myMoveTo;

        public Segment()
            :
            base()
        {
        }

        /// <summary>
        /// The setter inserts at index 0, so setting it a second time pushes the first value to
        /// index 1 instead of replacing it.
        /// </summary>
        public Point BeginPoint
        {
            get { return GetPoint(0); }
            set { AddPoint(value, 0); }
        }

        /// <summary>
        /// Inserting at index 1 needs at least one point already present; set BeginPoint before
        /// this.
        /// </summary>
        public Point EndPoint
        {
            get { return GetPoint(1); }
            set { AddPoint(value, 1); }
        }

        /// <summary>
        /// 
        /// This is for draw polyline scalable vector graphics:
        /// http://www.w3.org/TR/SVG11/shapes.html#PolylineElement
        /// http://www.w3.org/TR/SVG/paths.html#PathDataMovetoCommands
        /// 
        /// Description of 'Command':  from http://www.w3.org/TR/SVG/paths.html#PathData
        /// 
        /// "M" = absolute moveto (the first command only implictly has this or "m") 
        /// "L" = absolute lineto 
        /// "C" = absolute curveto 
        /// "S" = absolute smooth curveto  
        /// "Q" = absolute quadratic Bezier curveto  
        /// "T" = absolute smooth quadratic Bezier curveto  
        /// "A" = absolute elliptical arc  
        /// "Z" (or "z") = closepath  
        /// "m" = relative moveto (the first command only implictly has this or "M")  
        /// "l" = relative lineto  
        /// "c" = relative curveto  
        /// "s" = relative smooth curveto  
        /// "q" = relative quadratic Bezier curveto  
        /// "t" = relative smooth quadratic Bezier curveto  
        /// "a" = relative elliptical arc 
        /// </summary>
        public bool MoveTo
        {
            // When true, this segment starts a new subpath rather than continuing the previous
            // one.
            get { return myMoveTo; }
            set { myMoveTo = value; }
        }


    }
}
