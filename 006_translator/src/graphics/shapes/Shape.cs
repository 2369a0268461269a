using System;
using System.Collections.Generic;

using System.Drawing;

using translator.cddom;
using translator.cddom.properties;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

using Point = translator.utils.Point;

namespace translator.graphics.shapes
{
    /// <summary>
    /// Instance variables:
	/// myPoints			A <code>List</code> object that stores all points of the shape. 
	/// myId				Store shape's unique id
	/// myLayer				A <code>Layer</code> reference. Layer on which this object is located.
	/// myStrokeWidth		A <code>double</code> storing width of shape's border in millimeters.
	/// myColor				A <code>Color</code> specyfying shape's border color.
	/// myFillColor			A <code>Color</code> specyfying shape's fill color.
	/// myIsFill			A <code>boolean</code> specyfying if shape should be filled.
    /// </summary>
    public abstract class Shape : ILayerContent, IComparable
    {
        /// <summary>
        /// Public and also returned by Points, so callers can change the list directly.
        /// </summary>
        public List<Point> myPoints = new List<Point>();

        private string myId;
        private Layer myLayer;
        private string myStrokeStyle;
        private double myStrokeWidth;
        private Color myColor;
        private Color myFillColor;
        private bool myIsFill;
        private int myZOrder;
        private bool myIsDashed;
        private double myDashLength;
        private bool myIsShaded;
        private Gradient myShapeGradient;
        private LineCap myLineCap;
        private ShapeRendering myShapeRendering;
        private double myMiterLimit;
        private bool myIsDisplay;
        
        /// <summary>
        /// Shapes are visible by default; builders set IsDisplay only when the configuration says
        /// so.
        /// </summary>
        public Shape()
        {
            myIsDisplay = true;
        }

        /// <summary>
        /// Appends at the end, unlike the indexed overload, which inserts and shifts later points.
        /// </summary>
        protected void AddPoint(Point point)
        {
            myPoints.Add(point);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the index is not yet filled, for example when
        /// Center is read before it is set.
        /// </summary>
        protected Point GetPoint(int index)
        {
            return myPoints[index];
        }

        /// <summary>
        /// Inserts at the index and never overwrites; the index may be at most the current point
        /// count.
        /// </summary>
        protected void AddPoint(Point point, int index)
        {
            myPoints.Insert(index, point);
        }

        /// <summary>
        /// Equal z-orders compare as 0.
        /// </summary>
        private const int EQUAL = 0; //if equal zorders

        /// <summary>
        /// Orders by ZOrder ascending. Comparing with itself returns 0; comparing with something
        /// that is not ILayerContent returns Int32.MaxValue.
        /// </summary>
        public int CompareTo(Object shape)
        {
            int toReturn = Int32.MaxValue;

            if (shape is ILayerContent)
            {
                ILayerContent layerContent = (ILayerContent)shape;

                if (layerContent != this)
                {
                    // The subtraction can overflow for extreme z-orders; the CompareTo in the else
                    // branch does not.
                    if((layerContent.ZOrder - this.ZOrder) == 0)
                    {
                        toReturn = EQUAL;
                    }
                    else
                    {
                        toReturn = this.ZOrder.CompareTo(layerContent.ZOrder);
                    }
                }
                else
                {
                    toReturn = 0;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// This is a placeholder method for getting bounding box of shape.  It simply scans all points
        /// in the points array and goes from the min point to the max point x and y.
        ///
        /// <pre>
        /// pre: points array must have at least two points.
        /// post: bounding box coordinates with the maximum x,y and the miniumum x,y
        /// fail: if array doesn't have enough points or if min or max x,y of the bounding box don't exist.
        /// </pre>
        ///
        /// @return a <code>BoundingBox</code> value
        /// </summary>
        public virtual BoundingBox GetBoundingBox()
        {
            bool isFirst = true;
            double beginX = 0.0;
            double beginY = 0.0;
            double endX = 0.0;
            double endY = 0.0;

            foreach (Point point in myPoints)
            {
                // The first point sets all four limits and then falls through into the checks
                // below, which leave them unchanged.
                if (isFirst)
                {
                    beginX = point.X;
                    beginY = point.Y;
                    endX = point.X;
                    endY = point.Y;
                    isFirst = false;
                }

                // The else-if is enough because after the first point beginX is at most endX, so a
                // value cannot be below the minimum and above the maximum at once.
                if (point.X < beginX)
                {
                    beginX = point.X;
                }
                else if (point.X > endX)
                {
                    endX = point.X;
                }

                if (point.Y < beginY)
                {
                    beginY = point.Y;
                }
                else if (point.Y > endY)
                {
                    endY = point.Y;
                }
            }
            // With no points the box is a square of side twice the stroke width, centered on the
            // origin. Example: points (0,0) and (10,5) with stroke 1 give origin (-1,-1), size 12
            // by 7.
            return new BoundingBox(new Point(beginX - StrokeWidth, beginY - StrokeWidth),
                endX-beginX + (StrokeWidth * 2), endY-beginY + (StrokeWidth * 2));
        }

        #region Setters and Getters

        public virtual string Id
        {
            get { return myId; }
            set { myId = value; }
        }

        public bool IsFill
        {
            get { return myIsFill; }
            set { myIsFill = value; }
        }

        /// <summary>
        /// Get path's border width in millimeters.
        ///
        /// <pre>
        /// pre: true
        /// </pre>
        ///
        /// <p>post: N/A</p>
        /// </summary>
        public virtual double StrokeWidth
        {
            get { return myStrokeWidth; }
            set { myStrokeWidth = value; }
        }

        public string StrokeStyle
        {
            get { return myStrokeStyle; }
            set { myStrokeStyle = value; }
        }

        #endregion

        public Layer Layer
        {
            get { return myLayer; }
            set { myLayer = value; }
        }

        public int ZOrder
        {
            get { return myZOrder; }
            set { myZOrder = value; }
        }

        public Color Color
        {
            get { return myColor; }
            set { myColor = value; }
        }

        public Color FillColor
        {
            get { return myFillColor; }
            set { myFillColor = value; }
        }

        public List<Point> Points
        {
            get { return myPoints; }
        }

        public bool IsDashed
        {
            get { return myIsDashed; }
            set { myIsDashed = value;}
        }

        public double DashLength
        {
            get { return myDashLength; }
            set { myDashLength = value;}
        }

        public bool IsShaded
        {
            get { return myIsShaded; }
            set { myIsShaded = value; }
        }

        public Gradient ShapeGradient
        {
            get { return myShapeGradient; }
            set { myShapeGradient = value; }
        }

        public LineCap LineCap
        {
            get { return myLineCap; }
            set { myLineCap = value; }
        }

        public ShapeRendering ShapeRendering
        {
            get { return myShapeRendering; }
            set { myShapeRendering = value; }
        }

        public bool IsDisplay
        {
            get { return myIsDisplay; }
            set { myIsDisplay = value; }
        }

        public double MiterLimit
        {
            get { return myMiterLimit; }
            set { myMiterLimit = value; }
        }


    }
}
