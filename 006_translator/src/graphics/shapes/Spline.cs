/*
 * A composite shape made of segment shapes that adds path-wide settings: a fill rule, whether the
 * path is closed, a scale factor, a translation toggle with X and Y offsets, and a line join.
 * SplineBuilder copies all of these from a spline configuration after adding the segments; this
 * class only stores them and does no drawing or geometry of its own.
 */
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.graphics.shapes
{
    public class Spline : CompositeShape
    {
        private FillRule myFillRule;
        private bool myIsClosed;
        private double myScale;
        private bool myIsTranslate;
        private double myMoveX;
        private double myMoveY;
        private LineJoin myLineJoin;
    
        public Spline() : base()
        {
        }

        public FillRule FillRule
        {
            get { return myFillRule; }
            set { myFillRule = value; }
        }

        public bool IsClosed
        {
            get { return myIsClosed; }
            set { myIsClosed = value; }
        }

        public double Scale
        {
            get  { return myScale; }
            set { myScale = value; }
        }

        public bool IsTranslate
        {
            get { return myIsTranslate; }
            set { myIsTranslate = value; }
        }

        public double MoveX
        {
            get { return myMoveX; }
            set { myMoveX = value; }
        }

        public double MoveY
        {
            get { return myMoveY; }
            set { myMoveY = value; }
        }

        public LineJoin LineJoin
        {
            get { return myLineJoin; }
            set { myLineJoin = value; }
        }

    }
}
