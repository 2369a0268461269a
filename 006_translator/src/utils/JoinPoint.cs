using System;
using System.Collections.Generic;

namespace translator.utils
{
    /// <summary>
    /// This class manages the points where many streaks meet themselves.
    /// </summary>
    public class JoinPoint
    {
        /// <summary> This constant indicates the minimal value that the difference of two slopes can
        /// have to be counted
        /// 
        /// </summary>
        private const double MINIMAL_SLOPE_DIFFERENCE = 1e-6;
        
        /// <summary> This constant contains the tan(10)
        /// 
        /// </summary>
        private const double CD_TAN_10 = 0.175;
        
        /// <summary>
        /// Strokes whose directions differ by less than half a degree count as collinear.
        /// </summary>
        private static readonly double COSINE_LIMIT = System.Math.Cos(GeometricOperations.DegreesToRadians(0.5));
        private const int LEFTBEGIN = 0;
        private const int LEFTEND = 1;
        private const int BEGIN = 2;
        private const int END = 3;
        
        private string myNodeId;

        /// <summary> Center of this joint point
        /// 
        /// </summary>
        protected Point myCenter;

        /// <summary> Hashmap of ends.
        /// 
        /// </summary>
        private Dictionary<string, Point> myEnds = new Dictionary<string, Point>();

        private Dictionary<string, double> myBeginWidths = new Dictionary<string, double>();

        private Dictionary<string, double> myEndWidths = new Dictionary<string, double>();

        /// <summary> Hashmap of results.
        /// 
        /// </summary>
        private Dictionary<string, JoinPointResult> myResults = new Dictionary<string, JoinPointResult>();

        /// <summary> This is the default constructor.
        /// 
        /// </summary>
        /// <param name="center">Is the center of the join.
        /// </param>
        /// <param name="nodeId">
        /// </param>
        public JoinPoint(Point center, string nodeId)
        {
            myCenter = center;
            myNodeId = nodeId;
        }
        
        virtual public void AddPoint(string id, Point point)
        {
            AddPoint(id, point, 1);
        }
        
        virtual public void AddPoint(string id, Point point, double width)
        {
            AddPoint(id, point, width, width);
        }
        
        virtual public void AddPoint(string id, Point point, double beginWidth, double endWidth)
        {
            // Each id may be added only once, since adding an existing key throws.
            myEnds.Add(id, point);
            myBeginWidths.Add(id, beginWidth);
            myEndWidths.Add(id, endWidth);
        }
        
        /// <summary> Here is all that calcultates the position of a pair of streak vertex in the joint point.
        /// 
        /// </summary>
        private void  Calculate()
        {
            //  Blocked results have both left and right coordinates inverted
            JoinPointResult blockedResult = null;
            List<GeometricLine> serie = new List<GeometricLine>(myEnds.Count);
            
            foreach (string key in myEnds.Keys)
            {
                Point end = myEnds[key];
                double beginWidth = myBeginWidths[key];
                double endWidth = myEndWidths[key];
                GeometricLine aSegment = new GeometricLine(key, new Point(myCenter.X, myCenter.Y), new Point(end.X, end.Y), beginWidth, endWidth);
                serie.Add(aSegment);
            }
            // The sort orders the strokes by GeometricLine's own comparison. Each stroke is then
            // paired with the one before it in that order, wrapping around at the start.
            serie.Sort();

            if (serie.Count > 1)
            {
                List<Point> pointResults = new List<Point>();
                
                Point[] lastAngle = new Point[]{serie[serie.Count - 1].LeftBegin, serie[serie.Count - 1].LeftEnd, serie[serie.Count - 1].Begin, serie[serie.Count - 1].End};
                
                foreach (GeometricLine segment in serie)
                {
                    // Corner between this stroke's right edge and the previous stroke's left edge.
                    // Nearly collinear neighbours are marked omitted, because their edges meet far
                    // away or not at all.
                    Point intersectionPoint = GeometricOperations.Intersection(segment.RightBegin, segment.RightEnd, lastAngle[0], lastAngle[1]);

                    double cosine = System.Math.Abs(GeometricOperations.Cosine(lastAngle[2].X, lastAngle[2].Y, lastAngle[3].X, lastAngle[3].Y, segment.End.X, segment.End.Y));
                    if (cosine > COSINE_LIMIT)
                    {
                        intersectionPoint.IsOmited = true;
                    }
                    lastAngle = new Point[]{segment.LeftBegin, segment.LeftEnd, segment.Begin, segment.End};
                    pointResults.Add(intersectionPoint);
                }

                int i = 0;
                GeometricLine previousGeometricLine = serie[serie.Count - 1];
                foreach (GeometricLine geomLine in serie)
                {

                    // When the widths differ, slopes within 0.175 of each other (roughly tan 10
                    // degrees) are too close for a clean corner. With equal widths, only
                    // near-identical slopes are omitted.
                    if (geomLine.BeginWidth != previousGeometricLine.BeginWidth)
                    {
                        //  Streak receding or creysing
                        if (System.Math.Abs(previousGeometricLine.Slope - geomLine.Slope) < CD_TAN_10)
                        {
                            // tan10°
                            pointResults[i].IsOmited = true;
                        }
                    }
                    else
                    {
                        //  Streak without creysing or receding
                        if (System.Math.Abs(previousGeometricLine.Slope - geomLine.Slope) < MINIMAL_SLOPE_DIFFERENCE)
                        {
                            pointResults[i].IsOmited = true;
                        }
                    }

                    // A corner that lies farther from the center than the stroke is long is
                    // marked omitted.
                    foreach (Point point in pointResults)
                    {
                        double distResult = GeometricOperations.Distance(geomLine.Begin, geomLine.End);
                        double distPointGrEnd = GeometricOperations.Distance(myCenter, point);
                        if (distPointGrEnd > distResult)
                        {
                            point.IsOmited = true;
                        }

                    }

                    i++;
                    previousGeometricLine = geomLine;
                }
                
                i = 0;
                foreach(GeometricLine segment in serie)
                {
                    Point leftResult = pointResults[i];
                    // The stroke's right side uses the next corner in the list, so the last stroke
                    // wraps around to the first corner.
                    Point rightResult = pointResults[(i + 1) % pointResults.Count];
                    // An omitted corner falls back to the stroke's own edge start at the center.
                    if (leftResult.IsOmited && rightResult.IsOmited)
                    {
                        blockedResult = new JoinPointResult(new Point(segment.RightBegin.X, segment.RightBegin.Y), myCenter, new Point(segment.LeftBegin.X, segment.LeftBegin.Y), myNodeId);
                    }
                    else if (leftResult.IsOmited)
                    {
                        blockedResult = new JoinPointResult(new Point(segment.RightBegin.X, segment.RightBegin.Y), myCenter, new Point(rightResult.X, rightResult.Y), myNodeId);
                    }
                    else if (rightResult.IsOmited)
                    {
                        blockedResult = new JoinPointResult(new Point(leftResult.X, leftResult.Y), myCenter, new Point(segment.LeftBegin.X, segment.LeftBegin.Y), myNodeId);
                    }
                    else
                    {
                        blockedResult = new JoinPointResult(new Point(leftResult.X, leftResult.Y), myCenter, new Point(rightResult.X, rightResult.Y), myNodeId);
                    }

                    myResults.Add(segment.Id, blockedResult);
                    i++;
                }

            }
            else if (serie.Count == 1)
            {
                GeometricLine segment = serie[serie.Count - 1];
                blockedResult = GetFreeEndSegmentResult(segment);
                myResults.Add(segment.Id, blockedResult);
            }           
        }
    
        
        /// <summary>
        /// A lone stroke has no neighbours, so its edge starts are used directly. Left and right
        /// are swapped here relative to the stroke's own naming.
        /// </summary>
        public virtual JoinPointResult GetFreeEndSegmentResult(GeometricLine ray)
        {
            Point leftPoint = new Point(ray.RightBegin.X, ray.RightBegin.Y);
            Point rightPoint = new Point(ray.LeftBegin.X, ray.LeftBegin.Y);
            Point center = myCenter;

            return new JoinPointResult(leftPoint, center, rightPoint, myNodeId);
        }
        
        /// <summary> Returns the left and right Begin results correspondent to the streak desired
        /// 
        /// </summary>
        /// <param name="id">Id of the stroke corresponding to the result
        /// </param>
        /// <returns> Point[], with the begin result for the point with Id
        /// </returns>
        public JoinPointResult GetResult(string id)
        {
            // Calculate runs while myResults is still empty, so with no strokes it runs again on
            // every call and null is returned.
            if (myResults.Count == 0)
            {
                Calculate();
            }
            if (myResults.Count > 0)
            {
                if (myResults.ContainsKey(id))
                {
                    return (JoinPointResult)myResults[id];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
