using System.Collections.Generic;

namespace translator.utils
{
    /// <summary>
    /// This class overrides the GetFreeEndSegmentResult from JoinPoint, in order to
    /// handle the case of Overlaps, and offset the begin line by the overlap special
    /// handling
    /// </summary>
    public class OverlapJoinPoint : JoinPoint
    {
        /// <summary>
        /// The overlap offsets are keyed by ray id. A second AddPoint with the same id makes
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, double> myOverlapWidthOffsets = new Dictionary<string, double>();
        private string myNodeId;

        public OverlapJoinPoint( Point center, string nodeId)
            : base(center, nodeId)
        {
            myNodeId = nodeId;
        }

        /// <summary>
        /// Uses the same width for both ends and sends the call to the five-argument overload.
        /// </summary>
        public override void AddPoint(string id, Point point, double width, double overlapWidthOffset)
        {
            // To pass to the new AddPoint
            AddPoint(id, point, width, width, overlapWidthOffset);
        }

        public void AddPoint( string id, Point point, double beginWidth, double endWidth, double overlapWidthOffset)
        {
            // The base point is registered before the offset. If the dictionary Add then throws on
            // a duplicate id, the base already holds the point.
            base.AddPoint(id, point, beginWidth, endWidth);
            myOverlapWidthOffsets.Add(id, overlapWidthOffset);
        }

        /// <summary>
        /// Pulls the right, left and center points back along the ray by half the overlap offset.
        /// Example: an offset of 4 moves each point 2 units against the ray's angle.
        /// </summary>
        public override JoinPointResult GetFreeEndSegmentResult(GeometricLine ray)
        {
            // The ray id must have been added earlier, or the indexer throws KeyNotFoundException.
            double OverlapOffset = - ( myOverlapWidthOffsets[ray.Id] / 2.0f );
            
            Point newRightBegin  = GeometricOperations.Offset(ray.RightBegin, ray.Angle, OverlapOffset);
            Point newLeftBegin   = GeometricOperations.Offset(ray.LeftBegin,  ray.Angle, OverlapOffset);
            Point newCenter      = GeometricOperations.Offset(myCenter,  ray.Angle, OverlapOffset);

            return new JoinPointResult(newRightBegin, newCenter, newLeftBegin, myNodeId);
        }
    }
}
