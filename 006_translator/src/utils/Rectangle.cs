/*
 * Holds an axis-aligned rectangle as four separate edge values. The values are not checked against
 * each other, so left may exceed right. Inflate changes the rectangle in place, while Center
 * builds a new point from the edges.
 */
namespace translator.utils{
        public class Rectangle{
                
                private double myLeft;
                private double myRight;
                private double myTop;
                private double myBottom;
                
                public Rectangle(){                        
                }
                
                
                /// <summary>
                /// Arguments run top, left, bottom, right, not the order in which the fields are
                /// declared. Each is assigned through its property.
                /// </summary>
                public Rectangle(double topParam, double leftParam, double bottomParam, double rightParam)
                {
                                Top    = topParam;
                                Left   = leftParam;
                                Bottom = bottomParam;
                                Right  = rightParam;
                }
                
                
                
                
                #region Getters and Setter
                public double Left{
                        get{
                                return myLeft;
                        }
                        set{
                                myLeft = value;
                        }
                }
                public double Right{
                        get{
                                return myRight;
                        }
                        set{
                                myRight = value;
                        }
                }
                public double Top{
                        get{
                                return myTop;
                        }
                        set{
                                myTop = value;
                        }
                }
                public double Bottom{
                        get{
                                return myBottom;
                        }
                        set{
                                myBottom = value;
                        }
                }
                
                
                #endregion
                
                
                /// <summary>
                /// Moves Left and Top down by the factor and Right and Bottom up by it, then
                /// returns this same instance, not a copy. Top 10, left 20, bottom 30, right 40
                /// inflated by 5 becomes top 5, left 15, bottom 35, right 45. A negative factor
                /// shrinks the rectangle, and can invert it.
                /// </summary>
                public Rectangle Inflate(double inflateFactor)
                {
                    Rectangle returnValue = null;
                    
                    //Left
                    myLeft = (myLeft-inflateFactor);

                    //Top
                    myTop = (myTop - inflateFactor);

                    //Right
                    myRight = (myRight + inflateFactor);

                    //Bottom
                    myBottom = (myBottom + inflateFactor);

                    returnValue = this;

                    return returnValue;
                }

                /// <summary>
                /// Returns the midpoint of the edges as a new Point with Z 0. For left 20, right
                /// 40, top 10 and bottom 30, the result is (30, 20).
                /// </summary>
                public Point  Center() 
                {
                    Point returnValue = null;

                    returnValue = new Point( (Left + myRight) / 2, (Top + Bottom) / 2 );

                    return returnValue;
                }      
        }
        
}
