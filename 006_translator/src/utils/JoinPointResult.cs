/*
 * Holds the outcome of a join-point calculation: a node id plus a left, a center and a right
 * point. The constructor copies each point it is given, so later changes to the caller's points do
 * not reach this object. The property setters store the reference they are passed, without copying
 * it.
 */
namespace translator.utils
{
    public class JoinPointResult
    {
        private string myNodeId;
        private Point   myLeft;
        private Point   myCenter;
        private Point   myRight;
        
        /// <summary>
        /// Parameters run right, center, left, which is the reverse of the field order.
        /// OverlapJoinPoint calls this with its offset right begin, center and left begin, in that
        /// order.
        /// </summary>
        public JoinPointResult(Point right, Point center, Point left, string nodeId)
        {
            myLeft   = new Point(left);
            myCenter = new Point(center);
            myRight  = new Point(right);

            myNodeId = nodeId;
        }
        #region Getters and Setters

        public string NodeId
        {
            get
            {
                return myNodeId;
            }
            set
            {
                myNodeId = value;
            }
        }
        public Point Left
        {
            get
            {
                return myLeft;
            }
            set
            {
                myLeft = value;
            }
        }
        public Point Center
        {
            get
            {
                return myCenter;
            }
            set
            {
                myCenter = value;
            }
        }
        public Point Right
        {
            get
            {
                return myRight;
            }
            set
            {
                myRight = value;
            }
        }
        #endregion
    }
}
