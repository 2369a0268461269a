/*
 * Turns one parsed arc or arrow element into shape-builder configurations, as straight segments,
 * cubic spline arcs, or two-shaft composites. Configure reads the element's points and sizes into
 * fields, Validate repairs negative axis ends, and Process chooses a path from whether AngularSize
 * and ArrowShaftSpacing are present. Curved paths go through CreateArc, which trims the sweep to
 * base points found by the iterative CalculateBasePoint search, then
 * CalculateTransformedArcPoints, then BuildSegmentBeziers. Several helpers move arrowStart and
 * arrowEnd, halve shaftSpacing and set directionAngle, so Cleanup must reset these fields before
 * the next element is handled.
 */
using System;
using System.Collections.Generic;

using translator;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml {

    /// <summary>
    /// Relies on members declared elsewhere in its hierarchy: lineType, majorAxisEnd, minorAxisEnd,
    /// GetMatrix, GetInverseMatrix, CalculateTransformedOvalPoints, BuildSegmentBeziers and
    /// DEG_TO_RAD_FACTOR. It adds arrow-specific state on top of them.
    /// </summary>
    public class ArcProcessor<E>: OvalProcessor<E> where E: Environment {
		/// <summary>
		/// Passed to AlgebraicOperations.BezierFunction when GetMidPoint samples the middle spline
		/// segments.
		/// </summary>
		private const double SPLINE_POINTS_PRECISION = 0.001;
		private const int ARROW_NO_GO_SCALE_FACTOR = 2;
		/// <summary>
		/// Divides the size and ratio attributes read in Configure; for example, an
		/// ArrowheadCenterSize of 250 becomes 2.5, which is later multiplied by LineWidth.
		/// </summary>
		private const int ARROW_SCALE_FACTOR = 100;
        private const string EQUILIBRIUM_ARROW_TYPE = "Equilibrium Arrow";
		/// <summary>
		/// Indices into the four-point arrays that the straight two-shaft helpers return and
		/// Process reads. The helpers do not all fill the slots in the same order.
		/// </summary>
		private const int ARROW_HEAD_LEFT = 0;
		private const int ARROW_TAIL_LEFT = 1;
		private const int ARROW_HEAD_RIGHT = 2;
		private const int ARROW_TAIL_RIGHT = 3;
		private const int ARROW_HEADS_AND_TAILS_NUMBER_OF_POINTS = 4;
		/// <summary>
		/// Indices into the two-point array from CalculateEquilibriumArrowHeadPoints; slot 0 feeds
		/// the left spline and slot 1 the right spline.
		/// </summary>
		private const int EQUILIBRIUM_ARROW_LEFT_HEAD = 0;
		private const int EQUILIBRIUM_ARROW_RIGHT_HEAD = 1;
		private const int EQUILIBRIUM_ARROW_HEAD_NUMBER_OF_POINTS = 2;
        private const int ANGLE_OFFSET_DEFAULT_VALUE = 0;
		/// <summary>
		/// Tolerance band for the base-point search. A desired distance of 10 is accepted once the
		/// measured distance lies between 9.9 and 10.1.
		/// </summary>
		private const double APPARENT_DISTANCE_COMPARISON_PARAM_1 = 0.99;
        private const double APPARENT_DISTANCE_COMPARISON_PARAM_2 = 1.01;
		/// <summary>
		/// Radian offsets given to GeometricOperations.Offset for the axis ends; the major axis
		/// lies along the reference direction and the minor axis a quarter turn away.
		/// </summary>
		private const double MAJOR_AXIS_ANGLE_OFFSET = 0d;
        private const double MINOR_AXIS_ANGLE_OFFSET = -(Math.PI / 2d);
		private const double MID_POINT_SCALAR = 0.5;
		/// <summary>
		/// Subtracted from arrowCenterSize to give the width that the base-point search tries to
		/// match along the arc.
		/// </summary>
		private const double ARC_EXTEND_SIZE = 1d;
		/// <summary>
		/// arrowStart comes from Head3D, arrowCenter from Center3D, and arrowEnd from Tail3D or
		/// CalculateArrowEnd. ProcessStraightEquilibriumArrow moves arrowStart and arrowEnd in
		/// place.
		/// </summary>
		protected Point arrowStart, arrowEnd, arrowCenter;
		protected double xRadius, yRadius, angularSize, arrowCenterSize, shaftSpacing, arrowHeadWidth;
		protected string arrowType, arrowHeadType;
		protected double arrowHeadSize;
		/// <summary>
		/// Set to true by the unbalanced straight path when the shortened shaft is on the head
		/// side. Only Cleanup clears it.
		/// </summary>
		protected bool equilibriumAtHead = false;
		protected double arrowEquilibriumRatio = 0;
		/// <summary>
		/// Shaft direction in radians. Process and ProcessCurvedEquilibriumArrow set it, and the
		/// straight helpers read it to move points along the shaft.
		/// </summary>
		private double directionAngle = 0;
		/// <summary>
		/// Signed shaft length left by ProcessStraightUnbalancedEquilibriumArrow, exposed through
		/// DisplacedOffset.
		/// </summary>
		private double displacedOffset = 0;
		/// <summary>
		/// First begin point and last end point of the ratio-shortened right spline. They are
		/// captured before that spline is rebuilt from its displaced start.
		/// </summary>
		private Point headStartDisplaced, headEndDisplaced;

		public ArcProcessor(): base() {}

		/// <summary>
		/// Returns every per-element field to its start value, so that moved points, halved spacing
		/// or a previous direction do not carry into the next element. The base cleanup runs last.
		/// </summary>
		protected override void Cleanup() {
			arrowStart = null;
			arrowEnd = null;
			arrowCenter = null;
			xRadius = 0;
			yRadius = 0;
			angularSize = 0;
			arrowCenterSize = 0;
			arrowHeadWidth = 0;
			shaftSpacing = 0;
			arrowType = "";
			arrowHeadType = "";
			arrowHeadSize = 0;
			displacedOffset = 0;
			headStartDisplaced = null;
			headEndDisplaced = null;
			equilibriumAtHead = false;
			arrowEquilibriumRatio = 0;
			directionAngle = 0;
			base.Cleanup();
		}

		protected override void Configure() {
			base.Configure();
			ParsedElement element = Element;

			// With a line type the drawing-element attributes apply and bold chooses BoldWidth;
			// without one the arc is a plain solid, unfilled, unshadowed line of LineWidth.
			if(lineType != null) {
				SetAttributesForDrawingElement();
				if(Bold) {
					Width = BoldWidth;
				} else {
					Width = LineWidth;
				}
			} else {
				Width = LineWidth;
				Dashed = false;
                Filled = false;
				Shadowed = false;
			}

			if(element.HasAttribute("AngularSize")) {
				angularSize = double.Parse(element.GetAttribute("AngularSize"));
			}

			if(element.HasAttribute("Head3D")) {
				arrowStart = ParseCoords(element.GetAttribute("Head3D"), element);
			}

			if(element.HasAttribute("Center3D")) {
				arrowCenter = ParseCoords(element.GetAttribute("Center3D"), element);
			}

			// When Tail3D is absent, the tail is derived by rotating the head about the centre by
			// AngularSize degrees.
			if(element.HasAttribute("Tail3D")) {
				arrowEnd = ParseCoords(element.GetAttribute("Tail3D"), element);
				
			} else if((arrowStart != null || arrowCenter != null) || angularSize != 0) {
				arrowEnd = CalculateArrowEnd(arrowStart, arrowCenter, angularSize);
			}

			if(element.HasAttribute("ArrowheadCenterSize")) {
				 arrowCenterSize = (double.Parse(element.GetAttribute("ArrowheadCenterSize")) / ARROW_SCALE_FACTOR);
			}

			if(element.HasAttribute("ArrowType")) {
				arrowType = element.GetAttribute("ArrowType");
			}

			if(element.HasAttribute("ArrowheadType")) {
				arrowHeadType = element.GetAttribute("ArrowheadType");
			}

			if(element.HasAttribute("ArrowShaftSpacing")) {
				// Scaled and then multiplied by LineWidth, so an attribute of 400 with LineWidth 2
				// gives 8. The two-shaft paths later halve this so that each shaft sits 4 from the
				// centre line.
				shaftSpacing = (double.Parse(element.GetAttribute("ArrowShaftSpacing")) / ARROW_SCALE_FACTOR);
				shaftSpacing *= LineWidth;
			}

			if(element.HasAttribute("HeadSize")) {
				arrowHeadSize = (double.Parse(element.GetAttribute("HeadSize")) / ARROW_SCALE_FACTOR);
			}

			if(element.HasAttribute("ArrowheadWidth")) {
				arrowHeadWidth = double.Parse(element.GetAttribute("ArrowheadWidth")) / ARROW_SCALE_FACTOR;
			}
            
			if(element.HasAttribute("ArrowEquilibriumRatio")) {
				// An attribute of 50 gives 0.5 and one of 200 gives 2.0. Values below 1 and values
				// of 1 or more take different branches in the unbalanced helpers.
				arrowEquilibriumRatio = double.Parse(element.GetAttribute("ArrowEquilibriumRatio")) / ARROW_SCALE_FACTOR;
			}

        }

		/// <summary>
		/// A negative major-axis X is replaced by a point at the head-to-centre distance from
		/// arrowCenter, a quarter turn from the head's angle. A negative minor-axis Y is replaced
		/// by the head point itself.
		/// </summary>
		protected override void Validate() {
			if(majorAxisEnd != null && majorAxisEnd.X < 0) {
				double radius = GeometricOperations.Distance(arrowStart, arrowCenter);
				double angle = GeometricOperations.Angle(arrowStart, arrowCenter);
				majorAxisEnd = GeometricOperations.Offset(arrowCenter, angle + MINOR_AXIS_ANGLE_OFFSET, radius);
			}
			if(minorAxisEnd != null && minorAxisEnd.Y < 0) {
				minorAxisEnd = arrowStart;
			}
		}

		/// <summary>
		/// Builds exactly one configuration, chosen first by AngularSize (curved or straight) and
		/// then by ArrowShaftSpacing (one shaft or two), and stores it with the element's colour
		/// and z-order.
		/// </summary>
		protected override void Process() {
			IShapeBuilderConfiguration shapeConfig = null;
			ParsedElement element = Element;

			if(element.HasAttribute("AngularSize")) {
				if(element.HasAttribute("ArrowShaftSpacing")) {
                    shapeConfig = ProcessCurvedEquilibriumArrow(element);
				} else {
					shapeConfig = ProcessCurvedSimpleArc(element);
				}
			
			} else {
				// Straight arrows measure along the end-to-start angle. The default head length is
				// the scaled ArrowheadCenterSize times LineWidth.
				double arrowStartArrowAngle = GeometricOperations.Angle(arrowEnd, arrowStart);
				double arrowHeadLength = arrowCenterSize * LineWidth;
				double arrowLength = GeometricOperations.Distance(arrowStart, arrowEnd);

				// With HeadSize the length comes from the proportional calculation, which is
				// capped by the arrow length.
				if(element.HasAttribute("HeadSize")) {
					arrowHeadLength = CalculateStraightArrowHeadLenght();
				}

				if(element.HasAttribute("ArrowShaftSpacing")) {
					// Halved because each shaft is pushed out by this amount on opposite sides, so
					// the gap between shafts equals the configured spacing.
					shaftSpacing /= 2;
					directionAngle = GeometricOperations.Angle(arrowStart, arrowEnd);
					// For HalfRight heads the direction is reversed. Retrosynthetic arrows also
					// flip the spacing sign, which swaps the side each shaft is pushed to.
					if(StringUtils.EqualsIgnoreCase(arrowheadHead, "HalfRight")) {
						directionAngle = GeometricOperations.Angle(arrowEnd, arrowStart);
						if(StringUtils.EqualsIgnoreCase(arrowType, "RetroSynthetic")) {
							shaftSpacing = -shaftSpacing;
						}
					}
					Point[] points = new Point[4];
					if(element.HasAttribute("ArrowEquilibriumRatio")) {
						points = ProcessStraightUnbalancedEquilibriumArrow(arrowHeadLength, arrowStartArrowAngle, arrowLength);
					} else if(arrowType.Equals("RetroSynthetic")) {
						points = ProcessStraightRetrosyntheticArrow(element);
					} else {
						points = ProcessStraightEquilibriumArrow(arrowHeadLength, arrowStartArrowAngle, arrowLength);
					}
					// The left head/tail pair moves a quarter turn one way from directionAngle and
					// the right pair a quarter turn the other way, each by the halved spacing.
					double auxAngle = directionAngle + (Math.PI / 2);
					Point leftHead = GeometricOperations.Offset(points[ARROW_HEAD_LEFT], auxAngle, shaftSpacing);							
					Point leftTail = GeometricOperations.Offset(points[ARROW_TAIL_LEFT], auxAngle, shaftSpacing);
					
					auxAngle = directionAngle - (Math.PI / 2);	
					Point rightHead = GeometricOperations.Offset(points[ARROW_HEAD_RIGHT], auxAngle, shaftSpacing);								
					Point rightTail = GeometricOperations.Offset(points[ARROW_TAIL_RIGHT], auxAngle, shaftSpacing);
					bool isLeftConfiguration = true;
					// The flag decides which end GetStraightArrowWithShaftSpacingConfiguration may
					// extend: the head end for the left shaft, the tail end for the right.
					SegmentConfiguration leftSegment = GetStraightArrowWithShaftSpacingConfiguration(element, arrowHeadLength, arrowStartArrowAngle, 
					                    leftHead, leftTail, isLeftConfiguration);
					
					isLeftConfiguration = false;
					SegmentConfiguration rightSegment = GetStraightArrowWithShaftSpacingConfiguration(element, arrowHeadLength, arrowStartArrowAngle, 
					                    rightHead, rightTail, isLeftConfiguration);

					List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();
					configurations.Add(leftSegment);
					configurations.Add(rightSegment);

					shapeConfig = new CompositeShapeConfiguration(EQUILIBRIUM_ARROW_TYPE, configurations);
				} else {
					shapeConfig = ProcessStraightSimpleArc(element, arrowHeadLength, arrowStartArrowAngle);
				}
			}
			// Colour and z-order are applied after the branch, so every path produces a
			// configuration that can take them.
			shapeConfig.Color = Color;
			shapeConfig.ZOrder = zOrder;
			ResultingConfiguration = shapeConfig;
		}

        /// <summary>
        /// Draws two concentric arcs a half spacing inside and outside the head's radius. The left
        /// arc has its start trimmed. The right arc has its end trimmed, or, with a ratio, is
        /// shortened and rebuilt from a displaced start.
        /// </summary>
        private IShapeBuilderConfiguration ProcessCurvedEquilibriumArrow(ParsedElement arc) {
        	IShapeBuilderConfiguration resultConf;
        	ArrowType = "Equilibrium";
			shaftSpacing /= 2;
			// The angle between head and centre is radial, so offsetting the head along it changes
			// the radius of each shaft rather than its position along the arc.
			directionAngle = GeometricOperations.Angle(arrowStart, arrowCenter);
			Point[] headPoints = CalculateEquilibriumArrowHeadPoints();
			bool isLeftConfiguration = true;
			bool isDisplacedStart = false;
			// The start flag is true here, so CreateArc trims the beginning of the left arc back
			// to the head-side base point.
			List<SegmentConfiguration> leftSegments = CreateArcAsSpline(headPoints[EQUILIBRIUM_ARROW_LEFT_HEAD], arrowCenter, angularSize, 
                               MAJOR_AXIS_ANGLE_OFFSET, isLeftConfiguration, isDisplacedStart);

			List<SegmentConfiguration> rightSegments = null;
			if(arc.HasAttribute("ArrowEquilibriumRatio")) {
				Point displacedPoint = null;
				double auxAngularSize = angularSize;
				// The right sweep is divided by the ratio's magnitude; a 90 degree arc with ratio
				// 2 gives 45 degrees. A zero ratio keeps the full sweep.
				if(arrowEquilibriumRatio != 0) {
					auxAngularSize = angularSize / Math.Abs(arrowEquilibriumRatio);
				}
				isLeftConfiguration = false;
				// The shortened sweep is passed both as the sweep and as the start-angle offset,
				// so this first right arc is also rotated by that many degrees.
				rightSegments = CreateArcAsSpline(headPoints[EQUILIBRIUM_ARROW_RIGHT_HEAD], arrowCenter, auxAngularSize, auxAngularSize, 
                               isLeftConfiguration, isDisplacedStart);

				headStartDisplaced = new Point(rightSegments[0].BeginPoint);
				headEndDisplaced = new Point(rightSegments[rightSegments.Count - 1].EndPoint);
				double displacedHeadAngle = 0;
				// The sweep's sign decides which end of the first right arc gets a base point. The
				// displaced angle comes from the arc cosine of GeometricOperations.Cosine for the
				// three points, in degrees, negated for positive sweeps.
				if(angularSize < 0) {
					displacedPoint = CalculateBasePoint(headStartDisplaced, headEndDisplaced, arrowCenter, auxAngularSize,
                                                        arrowCenterSize - ARC_EXTEND_SIZE, false);

					isDisplacedStart = false;
					isLeftConfiguration = false;
					displacedHeadAngle = GeometricOperations.RadiansToDegrees(Math.Acos(GeometricOperations.Cosine(displacedPoint, arrowCenter, headStartDisplaced)));
				} else {
					displacedPoint = CalculateBasePoint(headEndDisplaced, headStartDisplaced, arrowCenter, auxAngularSize,
                                                        arrowCenterSize - ARC_EXTEND_SIZE, false);

					displacedHeadAngle = -GeometricOperations.RadiansToDegrees(Math.Acos(GeometricOperations.Cosine(displacedPoint, arrowCenter, headEndDisplaced)));
				}
				// The right arc is rebuilt from the displaced base point with the derived angle,
				// replacing the first pass, which was only used to find its endpoints.
				rightSegments = CreateArcAsSpline(displacedPoint, arrowCenter, displacedHeadAngle, 
                               MAJOR_AXIS_ANGLE_OFFSET, isLeftConfiguration, isDisplacedStart);

			} else {
				isLeftConfiguration = false;
				// Without a ratio the right arc keeps the full sweep, and the end flag trims its
				// far end instead of its start.
				isDisplacedStart = true;
				rightSegments = CreateArcAsSpline(headPoints[EQUILIBRIUM_ARROW_RIGHT_HEAD], arrowCenter, angularSize, 
                               MAJOR_AXIS_ANGLE_OFFSET, isLeftConfiguration, isDisplacedStart);
			}

			SplineConfiguration leftSpline = GetCurvedEquilibriumArrowConfiguration(leftSegments);
			SplineConfiguration rightSpline = GetCurvedEquilibriumArrowConfiguration(rightSegments);
			List<IShapeBuilderConfiguration> splines = new List<IShapeBuilderConfiguration>();
			splines.Add(leftSpline);
			splines.Add(rightSpline);
			resultConf = new CompositeShapeConfiguration(EQUILIBRIUM_ARROW_TYPE, splines);
			return resultConf;
        }

		/// <summary>
		/// Except for Angle heads, an ArrowheadHead attribute trims the arc's start and an
		/// ArrowheadTail attribute trims its end. The values of these attributes are not inspected
		/// here.
		/// </summary>
		private SplineConfiguration ProcessCurvedSimpleArc(ParsedElement arc) {
			SplineConfiguration shapeConfig;
			bool isLeftConfiguration = false;
			bool isDisplacedStart = false;

			if(!StringUtils.EqualsIgnoreCase(arrowHeadType, "Angle")) {
				isLeftConfiguration = arc.HasAttribute("ArrowheadHead");
				isDisplacedStart = arc.HasAttribute("ArrowheadTail");
			}
			List<SegmentConfiguration> segments = CreateArcAsSpline(arrowStart, arrowCenter, angularSize, 
                               MAJOR_AXIS_ANGLE_OFFSET, isLeftConfiguration, isDisplacedStart);
			
			shapeConfig = new SplineConfiguration(segments);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.LineCap = LineCap.Square;
			shapeConfig.IsDashed = Dashed;
			shapeConfig.DashLength = HashSpacing;
			return shapeConfig;
		}

		/// <summary>
		/// Each endpoint is replaced by a point moved arrowHeadLength along the shaft angle, but
		/// only when that end's head attribute exists and the head type is not Angle.
		/// </summary>
		private SegmentConfiguration ProcessStraightSimpleArc(ParsedElement arc, double arrowHeadLength, double startArrowAngle) {
			SegmentConfiguration shapeConfig;
			Point left = GeometricOperations.Offset(arrowStart, startArrowAngle, -arrowHeadLength);
			Point right = GeometricOperations.Offset(arrowEnd, startArrowAngle, arrowHeadLength);
			Point from = arrowStart, to = arrowEnd;
			if(!arc.GetAttribute("ArrowheadType").Equals("Angle")) {
				if(arc.HasAttribute("ArrowheadTail")) {
					to = right;
				} 
				if(arc.HasAttribute("ArrowheadHead")) {
					from = left;
				}
			}
			shapeConfig = new SegmentConfiguration(from, to);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.IsDashed = Dashed;
			shapeConfig.DashLength = HashSpacing;
			return shapeConfig;
		}

		/// <summary>
		/// Moves the arrowStart and arrowEnd fields along the shaft by shaftSpacing, and they stay
		/// moved until Cleanup. For non-Angle heads the left head and right tail use the moved
		/// points; the other two slots keep the original ends.
		/// </summary>
		private Point[] ProcessStraightEquilibriumArrow(double arrowHeadLength, double startArrowAngle, double arrowLength) {
			Point[] points = new Point[4];
			Point heads = arrowStart;
			Point currentArrowStart = arrowStart;
			Point currentArrowEnd = arrowEnd, tails = arrowEnd;
			arrowStart =  GeometricOperations.Offset(arrowStart, startArrowAngle, shaftSpacing);
			arrowEnd = GeometricOperations.Offset(arrowEnd, startArrowAngle, -shaftSpacing);
			if(!arrowHeadType.Equals("Angle")) {
				heads = arrowStart;
				tails = arrowEnd;
			}
			points[ARROW_HEAD_LEFT] = heads;
			points[ARROW_TAIL_LEFT] = currentArrowEnd;
			points[ARROW_HEAD_RIGHT] = currentArrowStart;
			points[ARROW_TAIL_RIGHT] = tails;
			return points;
		}

		/// <summary>
		/// The base shaft length is half the arrow length minus half the head length; length 100
		/// with head 10 gives 45. The ratio then shortens one shaft and shifts the matching points.
		/// </summary>
		private Point[] ProcessStraightUnbalancedEquilibriumArrow(double arrowHeadLength, double startArrowAngle, double arrowLength) {
			Point[] points = new Point[4];
			Point heads = arrowStart;
			Point currentArrowStart = arrowStart;
			Point currentArrowEnd = arrowEnd, tails = arrowEnd;
			Point leftHeadBase = GeometricOperations.Offset(arrowStart, startArrowAngle, -arrowHeadLength);
			double arrowShaftLength = GeometricOperations.Distance(arrowStart, arrowEnd) / 2 
				- GeometricOperations.Distance(arrowStart,leftHeadBase) / 2;

			// For a ratio below 1 the fraction is 1 minus the ratio; 0.5 gives a shaft of 22.5 and
			// a head offset of 100/2 × 0.5 = 25. HalfLeft shortens the left pair, and any other
			// head shortens the right pair after reversing the direction.
			if(arrowEquilibriumRatio < 1) {
				double displacementFraction = 1 - arrowEquilibriumRatio;
				arrowShaftLength *= displacementFraction;
				double arrowHeadOffset = arrowLength / 2 * displacementFraction;
				if (arrowheadHead.Equals("HalfLeft")) {
					arrowShaftLength *= -1;
					equilibriumAtHead = true;
					currentArrowStart = GeometricOperations.Offset(currentArrowStart, directionAngle, -arrowShaftLength);
					tails = GeometricOperations.Offset(tails, directionAngle, -arrowHeadOffset);
				} else {
					directionAngle = GeometricOperations.Angle(arrowEnd, arrowStart);
					heads = GeometricOperations.Offset(currentArrowStart, directionAngle, -arrowHeadOffset);
					currentArrowEnd = GeometricOperations.Offset(tails, directionAngle, arrowShaftLength);
				}
				
			} else {
				// For a ratio of 1 or more the fraction is 1 minus 1/ratio; 2 gives 0.5 and
				// exactly 1 gives 0, so nothing is displaced. HalfRight reverses the direction and
				// moves the left pair.
				if(arrowEquilibriumRatio > 0) {
					double displacementFraction = 1 - 1 / arrowEquilibriumRatio;
					arrowShaftLength *= displacementFraction;
				}
				if (arrowheadHead.Equals("HalfRight")) {
					directionAngle = GeometricOperations.Angle(arrowEnd, arrowStart);
					arrowShaftLength *= -1;
					equilibriumAtHead = true;
					currentArrowStart = GeometricOperations.Offset(currentArrowStart, directionAngle, arrowShaftLength);
					tails = GeometricOperations.Offset(tails, directionAngle, -arrowShaftLength);
				} else {
					heads = GeometricOperations.Offset(currentArrowStart, directionAngle, arrowShaftLength);
					currentArrowEnd = GeometricOperations.Offset(tails, directionAngle, -arrowShaftLength);
				}
				
			}
			// The slot order here differs from ProcessStraightEquilibriumArrow: the left head is
			// the possibly moved start and the right head is the heads point.
			points[ARROW_HEAD_LEFT] = currentArrowStart;
			points[ARROW_TAIL_LEFT] = tails;
			points[ARROW_HEAD_RIGHT] = heads;
			points[ARROW_TAIL_RIGHT] = currentArrowEnd;
			displacedOffset = arrowShaftLength;
			return points;
		}

		/// <summary>
		/// Moves head-side and tail-side points along directionAngle by the signed halved spacing
		/// according to the head and tail attribute values. An absent attribute leaves its end
		/// untouched.
		/// </summary>
		private Point[] ProcessStraightRetrosyntheticArrow(ParsedElement arc) {
			Point[] points = new Point[4];
			Point heads = arrowStart;
			Point currentArrowStart = arrowStart;
			Point currentArrowEnd = arrowEnd, tails = arrowEnd;
			if(arc.HasAttribute("ArrowheadHead")) {
				if(StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadHead"), "Full")) {
					currentArrowStart = GeometricOperations.Offset(currentArrowStart, directionAngle, shaftSpacing);
					heads = GeometricOperations.Offset(heads, directionAngle, shaftSpacing);
				} else if(StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadHead"), "HalfLeft")) {
					currentArrowStart = GeometricOperations.Offset(currentArrowStart, directionAngle, shaftSpacing);
				} else if(StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadHead"), "HalfRight")) {
					heads = GeometricOperations.Offset(heads, directionAngle, shaftSpacing);
				}
			}
			// Full moves both tail points. HalfLeft moves only currentArrowEnd, HalfRight moves
			// only tails, and any other value moves both.
			if(arc.HasAttribute("ArrowheadTail")) {
				if(StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadTail"), "Full")) {
					tails = GeometricOperations.Offset(tails, directionAngle, -shaftSpacing);
					currentArrowEnd = GeometricOperations.Offset(currentArrowEnd, directionAngle, -shaftSpacing);
				} else {
					if(!StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadTail"), "HalfLeft")) {
						tails = GeometricOperations.Offset(tails, directionAngle, -shaftSpacing);
					}
					if(!StringUtils.EqualsIgnoreCase(arc.GetAttribute("ArrowheadTail"), "HalfRight")) {
						currentArrowEnd = GeometricOperations.Offset(currentArrowEnd, directionAngle, -shaftSpacing);
					}
				}
			}
			points[ARROW_HEAD_LEFT] = currentArrowStart;
			points[ARROW_TAIL_LEFT] = tails;
			points[ARROW_HEAD_RIGHT] = heads;
			points[ARROW_TAIL_RIGHT] = currentArrowEnd;
			return points;
		}

		/// <summary>
		/// Both points lie on the radial line through the head, half a spacing out and half in. The
		/// sign of the sweep swaps them so the left arc stays on the same side of the turn.
		/// </summary>
		private Point[] CalculateEquilibriumArrowHeadPoints() {
			Point[] points = new Point[2];
			points[EQUILIBRIUM_ARROW_LEFT_HEAD] = GeometricOperations.Offset(arrowStart,directionAngle, 
                                                                angularSize > 0 ? ShaftSpacing : -ShaftSpacing);
											 
			points[EQUILIBRIUM_ARROW_RIGHT_HEAD] = GeometricOperations.Offset(arrowStart, directionAngle, 
                                                                angularSize > 0 ? -ShaftSpacing : ShaftSpacing);
											
			return points;
		}

		private SplineConfiguration GetCurvedEquilibriumArrowConfiguration(List<SegmentConfiguration> segments) {
			SplineConfiguration shapeConfig = new SplineConfiguration(segments);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.LineCap = LineCap.Square;
			shapeConfig.IsDashed = Dashed;
			shapeConfig.DashLength = HashSpacing;
			return shapeConfig;
		}

		/// <summary>
		/// One drawing unit is taken off the proportional length; ArrowheadCenterSize 2.5 with
		/// LineWidth 2 gives 5, so the result is 4 when no cap applies.
		/// </summary>
		private double CalculateStraightArrowHeadLenght() {
			double arrowHeadLength = 0;
			bool getArrowWid = false;
			arrowHeadLength = CalculateProportionalArrowHeadLengthAndWid(getArrowWid);
			arrowHeadLength--;
			return arrowHeadLength;
		}
		
		/// <summary>
		/// The head width is capped at two thirds of the start-to-end distance, and the length
		/// shrinks in the same proportion. With distance 30, width 25 and length 10, the cap is 20
		/// and the length becomes 8. A zero distance skips the cap.
		/// </summary>
		protected double CalculateProportionalArrowHeadLengthAndWid(bool getArrowWid) {
			double arrowHeadLength = 0;
			double arrowWidth = arrowCenterSize * LineWidth;
			double arrowHeadWidth = Math.Abs(arrowHeadSize) * LineWidth;
			double arrowStartArrowEndDistance = GeometricOperations.Distance(arrowStart, arrowEnd);
			double maxArrowHeadWidth = 2 * arrowStartArrowEndDistance / 3;

			if ((arrowStartArrowEndDistance > 0) && (arrowHeadWidth > maxArrowHeadWidth)) {
				arrowWidth = (arrowWidth * maxArrowHeadWidth) / arrowHeadWidth;
				arrowHeadWidth = maxArrowHeadWidth;
			}
			if (getArrowWid) {
				arrowHeadLength = arrowHeadWidth;
			} else {
				arrowHeadLength = arrowWidth;
			}
			return arrowHeadLength;
		}

		/// <summary>
		/// Only the presence of ArrowheadHead is checked. The left shaft extends its head end and
		/// the right shaft its tail end; Angle heads keep both ends.
		/// </summary>
		private SegmentConfiguration GetStraightArrowWithShaftSpacingConfiguration(ParsedElement arc, double arrowHeadLength, 
                                    double startArrowAngle, Point headPoint, Point tailPoint, bool isLeftConfiguration) {
			Point left =  GeometricOperations.Offset(headPoint, startArrowAngle, -arrowHeadLength);
			Point right = GeometricOperations.Offset(tailPoint, startArrowAngle, arrowHeadLength);
			Point from = headPoint;
			Point to = tailPoint;
			if(!arc.GetAttribute("ArrowheadType").Equals("Angle")) {
				if(arc.HasAttribute("ArrowheadHead")) {
					if(isLeftConfiguration) {
						from = left;
					} else {
						to = right;
					}
				} 
			}
			SegmentConfiguration shapeConfig = new SegmentConfiguration(from, to);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.IsDashed = Dashed;
			shapeConfig.DashLength = HashSpacing;
			return shapeConfig;
		}

		/// <summary>
		/// Starts the search with the angle a chord of the head width spans on the circle. For
		/// radius 10 and width 12 the intercept is 8 and the angle is 2·atan(6/8) ≈ 1.287 rad,
		/// capped at a third of the sweep and signed like the sweep.
		/// </summary>
		protected Point CalculateBasePoint(Point startPoint, Point endPoint, Point centerPoint, double angularSize, 
	                                         double centerSize, bool startHead) {
			Point basePoint = new Point();
			double arrowHeadBaseToCenterDistance = GeometricOperations.Distance(startPoint, centerPoint);			
			double arrowHeadWidth = centerSize * LineWidth;
			double angle = DEG_TO_RAD_FACTOR * angularSize / 3;

			// Clamped at zero so that a head wider than the circle's diameter gives an intercept
			// of 0 instead of NaN.
			double arrowHeadIntercept = Math.Sqrt(Math.Max(0, (arrowHeadBaseToCenterDistance * arrowHeadBaseToCenterDistance - 
			                                   arrowHeadWidth * arrowHeadWidth / 4)));

			double arrowHeadMaxAngle = 2 * Math.Atan2((arrowHeadWidth / 2), arrowHeadIntercept);

			if(arrowHeadMaxAngle > Math.Abs(angle)) {
				arrowHeadMaxAngle = Math.Abs(angle);
			}

            //NOTE: we take the modulus of the inputted angularSize and treat the maxArrowHeadAngle as positively signed
			if(angle < 0) {
				arrowHeadMaxAngle = -arrowHeadMaxAngle;
			}

			Point transformedCenterPoint = GetMatrix().Transform(centerPoint);
			Point transformedStartPoint = GetMatrix().Transform(startPoint);
			// The start-head search begins at the chord angle. The end-head search recomputes it
			// and begins at the full sweep minus it; for 90 degrees and 0.3 rad that is about
			// 1.271 rad.
			if(startHead) {
				basePoint = CalculateBasePoint(startPoint, angularSize, basePoint, arrowHeadWidth, angle, arrowHeadMaxAngle, 
				                               transformedCenterPoint, transformedStartPoint, startHead);
			} else {
				arrowHeadMaxAngle = 2 * Math.Atan2((arrowHeadWidth / 2), arrowHeadIntercept);

				if(arrowHeadMaxAngle > Math.Abs(angle)) {
					arrowHeadMaxAngle = Math.Abs(angle);
				}

				if(angle < 0) {
					arrowHeadMaxAngle = -arrowHeadMaxAngle;
				}
				arrowHeadMaxAngle = (angularSize * Math.PI / 180) - arrowHeadMaxAngle;

				basePoint = CalculateBasePoint(endPoint, angularSize, basePoint, arrowHeadWidth, angle, arrowHeadMaxAngle, 
				                               transformedCenterPoint, transformedStartPoint, startHead);
			}
			return basePoint;
		}

		/// <summary>
		/// The centre and start parameters arrive in transformed space. Each pass rotates the start
		/// point about the centre by optimalAngle, maps it back with the inverse matrix, and
		/// compares its distance to headPoint with the desired width.
		/// </summary>
		private Point CalculateBasePoint(Point headPoint, double angularSize, Point basePoint, double desiredDistance, 
		                                  double maxArrowHeadAngle, double obtainedArrowHeadAngle, Point arrowEnd, 
		                                  Point arrowStart, bool isStartHead) {
			int distancePredicate = 0;			
			double obtainedDistance = 0;
			double optimalAngle = obtainedArrowHeadAngle;
			
            do {
			    basePoint.X = arrowEnd.X + (Math.Cos(optimalAngle) * (arrowStart.X - arrowEnd.X)) - 
				              (Math.Sin(optimalAngle) * (arrowStart.Y - arrowEnd.Y));

			    basePoint.Y = arrowEnd.Y + (Math.Sin(optimalAngle) * (arrowStart.X - arrowEnd.X)) + 
				              (Math.Cos(optimalAngle) * (arrowStart.Y - arrowEnd.Y));

			    basePoint.Z = arrowStart.Z;
			    basePoint = GetInverseMatrix().Transform(basePoint);
			    obtainedDistance = GeometricOperations.Distance(basePoint, headPoint);

                // The first miss outside the tolerance band fixes the stepping direction from the
                // sweep's sign. Later passes keep stepping only while the miss stays on that same
                // side.
                if(distancePredicate == 0) {
			        if(obtainedDistance < APPARENT_DISTANCE_COMPARISON_PARAM_1 * desiredDistance) {
				        distancePredicate = angularSize > 0 ? 1 : -1;
			        } else if(obtainedDistance > APPARENT_DISTANCE_COMPARISON_PARAM_2 * desiredDistance) {
			            distancePredicate = angularSize > 0 ? -1 : 1;
			        }
                }

                if((obtainedDistance < APPARENT_DISTANCE_COMPARISON_PARAM_1 * desiredDistance && 
                    (angularSize > 0) == (distancePredicate > 0)) || 
                      (obtainedDistance > APPARENT_DISTANCE_COMPARISON_PARAM_2 * desiredDistance && (angularSize > 0) != (distancePredicate > 0))) {

                    // The start head adds one DEG_TO_RAD_FACTOR step per pass and the end head
                    // subtracts it, so both move toward the width-matching point from their own
                    // end of the arc.
                    if(isStartHead) {
                        optimalAngle += (DEG_TO_RAD_FACTOR * distancePredicate);
			        } else {
			            optimalAngle -= (DEG_TO_RAD_FACTOR * distancePredicate);
			        }
                } else {
                    break;
                }
			} while (isStartHead ? (Math.Abs(optimalAngle) > DEG_TO_RAD_FACTOR && Math.Abs(optimalAngle) < Math.Abs(maxArrowHeadAngle)) : 
			        (Math.Abs((angularSize * Math.PI / 180) - optimalAngle) > DEG_TO_RAD_FACTOR && Math.Abs((angularSize * Math.PI / 180) - optimalAngle) < Math.Abs(maxArrowHeadAngle)));
			
			return basePoint;
		}

		private List<SegmentConfiguration> CreateArcAsSpline(Point headPoint, Point centerPoint, double angularSize, 
		                                                      double startAngleOffset, bool start, bool end) {
		    // Arc points from CreateArc are grouped into Bezier segment configurations by
		    // BuildSegmentBeziers.
		    return BuildSegmentBeziers(CreateArc(headPoint, centerPoint, angularSize, startAngleOffset, start, end));
		}

		/// <summary>
		/// Works in transformed space. It sets missing axis ends around arrowCenter at the head's
		/// radius, optionally trims the far end and then the start of the sweep to base-point
		/// angles, builds rotated oval-derived points, and maps each one back in place.
		/// </summary>
		protected List<Point> CreateArc(Point headPoint, Point centerPoint, double angularSize, double startAngleOffset, 
		                                 bool start, bool end) {
			if(!Element.HasAttribute("MajorAxisEnd3D")) {
				majorAxisEnd = GeometricOperations.Offset(arrowCenter, MAJOR_AXIS_ANGLE_OFFSET, 
				                GeometricOperations.Distance(headPoint, centerPoint));
			}
			if(!Element.HasAttribute("MinorAxisEnd3D")) {
				minorAxisEnd = GeometricOperations.Offset(arrowCenter, MINOR_AXIS_ANGLE_OFFSET, 
				                GeometricOperations.Distance(headPoint, centerPoint));
			}
			
			Point transformedStartPoint = GetMatrix().Transform(headPoint);
			Point transformedCenterPoint = GetMatrix().Transform(centerPoint);
			double radius = GeometricOperations.Distance(transformedCenterPoint, transformedStartPoint);
			double startAngle = GeometricOperations.RadiansToDegrees(Math.Atan2(transformedStartPoint.Y - transformedCenterPoint.Y, 
			                        transformedStartPoint.X - transformedCenterPoint.X));
			bool isArrowHeadPoint = true;
		    // End trimming runs first, so the start trimming sees the already shortened sweep.
		    // Starting at 0 with a 90 degree sweep and a tail base at 80 degrees, the sweep
		    // becomes 80.
		    if(end) {
		    	double actualAngle = startAngle + angularSize;
				double arrowAngle = CalculateTailOrHeadArrowAngle(centerPoint, angularSize, isArrowHeadPoint);

		    	angularSize = CalculateAngularSize(angularSize, actualAngle, arrowAngle, isArrowHeadPoint);
			}

			// Start trimming moves the start to the head-side base angle. A base at 8 degrees
			// turns an 80 degree sweep starting at 0 into 72 degrees starting at 8.
			if(start) {
				isArrowHeadPoint = false;
				double arrowAngle = CalculateTailOrHeadArrowAngle(centerPoint, angularSize, isArrowHeadPoint);
				angularSize = CalculateAngularSize(angularSize, startAngle, arrowAngle, isArrowHeadPoint);
				startAngle = arrowAngle;
			}
			startAngle += startAngleOffset;
			Point start1 = new Point(transformedCenterPoint.X + radius, transformedCenterPoint.Y);
			double rotationAngle = startAngle + 90;
			List<Point> points = CalculateTransformedArcPoints(transformedCenterPoint, start1, rotationAngle, angularSize);

			// Only X and Y are copied back into the existing point objects, so each point keeps
			// its Z value.
			if(points.Count > 0) {
				foreach(Point point in points) {
					Point temporalPoint = GetInverseMatrix().Transform(point);
					point.X = temporalPoint.X;
					point.Y = temporalPoint.Y;
				}
			}
			return points;
		}

		/// <summary>
		/// The difference is wrapped into (-180, 180] before it is subtracted, so an angle that
		/// crosses ±180 degrees trims by a few degrees rather than by nearly a full turn.
		/// </summary>
		private double CalculateAngularSize(double angularSize, double endAngle, double arrowAngle, bool isEnd) {
			double actualAngle = 0;
			if(isEnd) {
				actualAngle = endAngle - arrowAngle;
			} else {
				actualAngle = arrowAngle - endAngle;
			}
			while(actualAngle <= -180) actualAngle += 360;
			while(actualAngle > 180) actualAngle -= 360;
			angularSize -= actualAngle;
			return angularSize;
		}

		/// <summary>
		/// Always searches from the arrowStart, arrowEnd and arrowCenter fields, whatever head
		/// point CreateArc was given. The returned angle is measured about the centerPoint
		/// argument, in degrees.
		/// </summary>
		private double CalculateTailOrHeadArrowAngle(Point centerPoint, double angularSize, bool isEnd) {
			bool isArrowHeadPoint = true;
		    if(isEnd) {
		    	isArrowHeadPoint = false;
		    }
			double tailSize = arrowCenterSize - ARC_EXTEND_SIZE;
			Point arrowPoint = GetMatrix().Transform(CalculateBasePoint(arrowStart, arrowEnd, arrowCenter, angularSize, 
			                                                  tailSize, isArrowHeadPoint));
			double arrowAngle = GeometricOperations.RadiansToDegrees(Math.Atan2(arrowPoint.Y - centerPoint.Y,
			                        arrowPoint.X - centerPoint.X));
			return arrowAngle;
		}

		/// <summary>
		/// Takes the base oval's control points, cuts or extends them to cover the sweep, reshapes
		/// the last five, and rotates the result about the centre by 90 degrees plus the start
		/// angle.
		/// </summary>
		protected List<Point> CalculateTransformedArcPoints(Point center, Point edge, double startAngle, 
	                                                         double totalAngle) {
			double curve = 1;
            List<Point> result = CalculateTransformedOvalPoints(center, edge, curve);
			// A negative sweep is made positive and keeps its start. A positive sweep moves its
			// start to its far end.
			if(totalAngle < 0) {
				totalAngle = -totalAngle;
			} else {
				startAngle += totalAngle;
			}

			double totalAngleRadians = GeometricOperations.DegreesToRadians(totalAngle);
			while(Math.Abs(totalAngleRadians) > 2 * Math.PI) {
               if(totalAngleRadians < 0) {
			        totalAngleRadians += 2 * Math.PI;
			   } else {
			   		totalAngleRadians -= 2 * Math.PI;
			   }
			}
			// A sweep up to 90 degrees keeps the first 6 points and up to 180 degrees the first 9.
			// Above 270 degrees three blank points are appended for the final curve to fill. A
			// zero sweep keeps 6.
			int start = 0;
			if (totalAngleRadians <= Math.PI / 2) {
				start = 6;
				result = RemovePoints(result, start);
			} else if (totalAngleRadians <= Math.PI) {
				start = 9;
				result = RemovePoints(result, start);
			} else if (totalAngleRadians > 3 * Math.PI / 2) {
				for(int i = 0; i < 3; i++) {
					result.Add(new Point());
				}
			}
			result = CalculateParametricEquationDescribingBezierCurve(center, edge, result, totalAngleRadians);
			Matrix2D restoreCenterMatrix = new Matrix2D();
			restoreCenterMatrix.Translate(-center.X, -center.Y);
			restoreCenterMatrix.Rotate(GeometricOperations.DegreesToRadians(90 + startAngle));
			restoreCenterMatrix.Translate(center.X, center.Y);
			float[] restoreCenterMatrixValues = new float[6];
			restoreCenterMatrixValues = restoreCenterMatrix.MatrixValues;
			if(result.Count > 0) {
				foreach(Point point in result) {
					double newX = point.X;
					double newY = point.Y;
					// Applies the affine values as x' = x·m0 + y·m2 + m4 and y' = x·m1 + y·m3 +
					// m5, so every point is rotated about the centre.
					point.X = (newX * restoreCenterMatrixValues[0] 
					    + newY * restoreCenterMatrixValues[2] + restoreCenterMatrixValues[4]);
                    point.Y = (newX * restoreCenterMatrixValues[1] 
                        + newY * restoreCenterMatrixValues[3] + restoreCenterMatrixValues[5]);
				}
			}
			return result;
		}

		/// <summary>
		/// Needs at least five points, since it overwrites the last five in place. The final
		/// control handle comes from the sines of the last-quarter angle and of its half and
		/// quarter, scaled by the circle's radius.
		/// </summary>
		private List<Point> CalculateParametricEquationDescribingBezierCurve(Point center, Point edge,
                                                                         List<Point> result, double totalAngleRadians) {
			Point tiePoint1 = result[result.Count - 5];
			Point tiePoint2 = result[result.Count - 4];
			Point pointOnCirclePrime = result[result.Count - 3];
			Point pointOnCircle = result[result.Count - 2];
			Point tiePoint3 = result[result.Count - 1];
			double cutterAngle = totalAngleRadians;
			// Reduces the sweep to its last quarter turn; 200 degrees (3.491 rad) becomes about
			// 0.349 rad. Exactly π/2 is left as it is.
			while (cutterAngle > Math.PI / 2) {
				cutterAngle = cutterAngle - Math.PI / 2;
			}
			Point auxiliarUnitPoint = new Point(Math.Cos(cutterAngle), Math.Sin(cutterAngle));
			Point auxiliarUnitPointHalf = new Point(Math.Cos(cutterAngle / 2), Math.Sin(cutterAngle / 2));
			Point auxiliarUnitPointQuarter = new Point(Math.Cos(cutterAngle / 4), Math.Sin(cutterAngle / 4));
			Point unitCutterBasePoint = new Point(1, 0);
			double yOff3;
			double yOff4 = 14 * unitCutterBasePoint.Y - 2 * auxiliarUnitPoint.Y + 20 * auxiliarUnitPointHalf.Y - 
				32 * auxiliarUnitPointQuarter.Y;
			yOff3 = (4 * auxiliarUnitPoint.Y + 4 * unitCutterBasePoint.Y - 8 * auxiliarUnitPointHalf.Y - 2 * yOff4) / 3;
			double yOff2 = auxiliarUnitPoint.Y - unitCutterBasePoint.Y - yOff3 - yOff4;
			double baseMagnitude = GeometricOperations.Distance(center, edge);
			double radius = Math.Abs(yOff2 / 3 * baseMagnitude);
			// Handles run along the tangent, a quarter turn back from each point's radial angle,
			// with one handle before the end point and one after it.
			double deltaWithTangent = Math.Atan2(tiePoint1.Y - center.Y, tiePoint1.X - center.X) - Math.PI / 2;
			tiePoint2.X = tiePoint1.X + Math.Cos(deltaWithTangent) * radius;
			tiePoint2.Y = tiePoint1.Y + Math.Sin(deltaWithTangent) * radius;
            pointOnCircle.X = center.X - Math.Cos(totalAngleRadians) * (baseMagnitude);
            pointOnCircle.Y = center.Y + Math.Sin(totalAngleRadians) * (baseMagnitude);
			deltaWithTangent = totalAngleRadians - Math.PI / 2;
			pointOnCirclePrime.X = pointOnCircle.X - Math.Cos(deltaWithTangent) * radius;
			pointOnCirclePrime.Y = pointOnCircle.Y + Math.Sin(deltaWithTangent) * radius;
            tiePoint3.X = pointOnCircle.X + Math.Cos(deltaWithTangent) * radius;
            tiePoint3.Y = pointOnCircle.Y - Math.Sin(deltaWithTangent) * radius;
			return result;
		}

		/// <summary>
		/// Keeps only the first start points; List.RemoveRange throws if the list holds fewer than
		/// start.
		/// </summary>
		private List<Point> RemovePoints(List<Point> result, int start) {
			int numberOfElementToBeRemoved = result.Count - start;
			result.RemoveRange(start, numberOfElementToBeRemoved);
			return result;
		}

		/// <summary>
		/// A straight arrow's midpoint is the average of its ends. For an arc, the ideal midpoint
		/// is the head rotated by half the sweep about the transformed centre; the search then
		/// looks for it among samples of the middle Bezier segments.
		/// </summary>
		protected Point GetMidPoint(bool isArc, List<Point> splinePoints) {
			Point midPoint = null;
			
			if (!isArc) {
				midPoint = arrowStart.Add(arrowEnd).ByScalar(MID_POINT_SCALAR);
			} else {
				Matrix2D restoreCenterMatrix = new Matrix2D();
				Point newCenter = GetMatrix().Transform(arrowCenter);
				restoreCenterMatrix.Translate(-newCenter.X, -newCenter.Y);
				restoreCenterMatrix.Rotate(GeometricOperations.DegreesToRadians(angularSize / 2));
				restoreCenterMatrix.Translate(newCenter.X, newCenter.Y);
				Point newHead = matrix.Transform(arrowStart);
				Point temporalNewHead = restoreCenterMatrix.Transform(newHead);
				newHead.X = temporalNewHead.X;
				newHead.Y = temporalNewHead.Y;
				Point original = GetInverseMatrix().Transform(newHead);
				// The segment count is (points − 1) / 3. 13 points give 4 segments, an even count,
				// so the segments starting at indices 3 and 6 are sampled and joined. 10 points
				// give 3, and only the segment starting at index 3 is sampled.
				int size = (splinePoints.Count - 1) / 3;
				List<Point> val1;
				int startIndex = splinePoints.Count / 2;
				if (!AlgebraicOperations.IsOdd(size)) {
					val1 = AlgebraicOperations.BezierFunction(SPLINE_POINTS_PRECISION, splinePoints.GetRange(startIndex, 4));
					val1.InsertRange(0, AlgebraicOperations.BezierFunction(SPLINE_POINTS_PRECISION, splinePoints.GetRange(startIndex - 3, 4)));
				} else {
					val1 = AlgebraicOperations.BezierFunction(SPLINE_POINTS_PRECISION, splinePoints.GetRange(startIndex - 2, 4));
				}
				
				int init = val1.Count / 2;
				int delta = 0;
				double earliest = -1;
				int direction = 0;
				// The walk starts at the centre sample and compares both neighbours; if both are
				// farther it stops at the centre. Otherwise it walks toward the closer side until
				// a sample is farther than the previous one or the bounds are reached, and builds
				// the result from the sample at the stopping index.
				while (init + direction * delta > 0 && init + direction * delta < val1.Count) {
					if (direction == 0) {
						if (earliest == -1) {
							earliest = GeometricOperations.Distance(val1[init], original);
						} else {
							double left = GeometricOperations.Distance(val1[init + delta], original);
							double right = GeometricOperations.Distance(val1[init - delta], original);
							if (left > earliest && right > earliest) {
								break;
							}
							if (left < right) {
								earliest = left;
								direction = 1;
							} else {
								earliest = right;
								direction = -1;
							}
						}
					} else {
						double actual = GeometricOperations.Distance(val1[init + direction * delta], original);
						if (actual > earliest) {
							break;
						}
						earliest = actual;
					}
					delta++;
				}
				midPoint = new Point(val1[init + direction * delta]);
			}
			return midPoint;
		}

		/// <summary>
		/// The mark's size follows the start-to-end chord scaled to twice the head width. With
		/// start (10,0), end (0,0) and width 3 the along-delta is (6,0) and the cross-delta is
		/// (0,6). Values other than Cross or Hash return an empty list.
		/// </summary>
		protected List<IShapeBuilderConfiguration> GetNoGoParts(string arrowNoGo, double arrowHeadWidth) {
			List<IShapeBuilderConfiguration> nogoParts = new List<IShapeBuilderConfiguration>();
			bool hasAngularSize = Element.HasAttribute("AngularSize");
			bool hasArrowheadHead = Element.HasAttribute("ArrowheadHead");
			bool hasArrowheadTail = Element.HasAttribute("ArrowheadTail");
			// A straight arrow has no centre to build an arc around; its middle needs no spline.
			Point midPoint = GetMidPoint(hasAngularSize, !hasAngularSize ? null : CreateArc(arrowStart, arrowCenter, angularSize, 
			                                                        MAJOR_AXIS_ANGLE_OFFSET, hasArrowheadHead, hasArrowheadTail));

			double arcDeltaX = arrowStart.X - arrowEnd.X;
			double arcDeltaY = arrowStart.Y - arrowEnd.Y;
            double arcMagnitude = GeometricOperations.Distance(arcDeltaX, arcDeltaY);
            
            // With a zero-length chord the deltas stay zero and the marks collapse onto the
            // midpoint.
            if(arcMagnitude > 0) {
                double ratio = 2 * arrowHeadWidth / arcMagnitude;
                arcDeltaX *= ratio;
                arcDeltaY *= ratio;
            }

			double crossDeltaX = -arcDeltaY;
			double crossDeltaY = arcDeltaX;
			if (StringUtils.EqualsIgnoreCase(arrowNoGo, "Cross")) {
				SegmentConfiguration crossSegment = GetNoGoCrossArrowConfiguration(nogoParts, midPoint, arcDeltaX, arcDeltaY, 
				                                        crossDeltaX, crossDeltaY);
				nogoParts.Add(crossSegment);
			} else if (StringUtils.EqualsIgnoreCase(arrowNoGo, "Hash")) {
				SegmentConfiguration hashSegment = GetNoGoHashArrowConfiguration(nogoParts, midPoint, arcDeltaX, arcDeltaY, 
				                                        crossDeltaX, crossDeltaY);
				nogoParts.Add(hashSegment);
			}
			return nogoParts;
		}

		/// <summary>
		/// Adds the first diagonal to nogoParts itself and returns the second for the caller to
		/// add, so a cross yields two entries. With the deltas above the arms run from mid±(6,6)
		/// and from mid+(−6,6) to mid+(6,−6).
		/// </summary>
		private SegmentConfiguration GetNoGoCrossArrowConfiguration(List<IShapeBuilderConfiguration> nogoParts, Point midPoint, 
		                                 double arcDeltaX, double arcDeltaY, double crossDeltaX, double crossDeltaY) {

			Point crossArm1, crossArm2;
			crossArm1 = new Point(midPoint.X + arcDeltaX + crossDeltaX, midPoint.Y + arcDeltaY + crossDeltaY);
			crossArm2 = new Point(midPoint.X - arcDeltaX - crossDeltaX, midPoint.Y - arcDeltaY - crossDeltaY);
			SegmentConfiguration shapeConfig = new SegmentConfiguration(crossArm1, crossArm2);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.Color = color;
			nogoParts.Add(shapeConfig);
			crossArm1 = new Point(midPoint.X - arcDeltaX + crossDeltaX, midPoint.Y - arcDeltaY + crossDeltaY);
			crossArm2 = new Point(midPoint.X + arcDeltaX - crossDeltaX, midPoint.Y + arcDeltaY - crossDeltaY);
			shapeConfig = new SegmentConfiguration(crossArm1, crossArm2);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.Color = color;
			return shapeConfig;
		}

		/// <summary>
		/// Uses the same two-step hand-off as the cross. The two strokes come out parallel; with
		/// the example deltas both run along (−6,12), offset on either side of the midpoint.
		/// </summary>
		private SegmentConfiguration GetNoGoHashArrowConfiguration(List<IShapeBuilderConfiguration> nogoParts, Point midPoint,
			                             double arcDeltaX, double arcDeltaY, double crossDeltaX, double crossDeltaY) {

			Point hashArm1, hashArm2;
			hashArm1 = new Point(midPoint.X + arcDeltaX - crossDeltaX, midPoint.Y + arcDeltaY - crossDeltaY);
			hashArm2 = new Point(midPoint.X + crossDeltaX, midPoint.Y + crossDeltaY);
			SegmentConfiguration shapeConfig = new SegmentConfiguration(hashArm1, hashArm2);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.Color = color;
			nogoParts.Add(shapeConfig);
			hashArm1 = new Point(midPoint.X - crossDeltaX, midPoint.Y - crossDeltaY);
			hashArm2 = new Point(midPoint.X - arcDeltaX + crossDeltaX, midPoint.Y - arcDeltaY + crossDeltaY);
			shapeConfig = new SegmentConfiguration(hashArm1, hashArm2);
			shapeConfig.StrokeWidth = Width;
			shapeConfig.Color = color;
			return shapeConfig;
		}

		protected bool HasTailArrow() {
			return false;
		}

		protected bool HasHeadArrow() {
			return false;
		}

		/// <summary>
		/// Rotates the head about the centre by the sweep converted to radians. With centre (0,0),
		/// head (10,0) and 90 degrees the result lies 10 from the centre at the head's angle plus
		/// π/2.
		/// </summary>
		private Point CalculateArrowEnd(Point arrowStart, Point arrowCenter, double angularSize) {
			double startAngle = GeometricOperations.Angle(arrowCenter, arrowStart);
			double radius = GeometricOperations.Distance(arrowCenter, arrowStart);
			double endAngle = startAngle + GeometricOperations.DegreesToRadians(angularSize);
			return GeometricOperations.Offset(arrowCenter, endAngle, radius);
		}

		protected double ShaftSpacing {
			get { return shaftSpacing; }
			set { shaftSpacing = value; }
		}

		public double AngularSize {
			get { return angularSize; }
			set { angularSize = value; }
		}

		/// <summary>
		/// Rotates the transformed head about the transformed centre by the full AngularSize and
		/// maps it back, giving the tail position in element space.
		/// </summary>
		private Point TransformedTailPoint {
			get {
				Matrix2D temporalCenter = new Matrix2D();
				Point temporalScalar = GetMatrix().Transform(arrowCenter).ByScalar(-1);
				temporalCenter.Translate(temporalScalar.X, temporalScalar.Y);
				temporalCenter.Rotate(GeometricOperations.DegreesToRadians(AngularSize));
				temporalScalar = GetMatrix().Transform(arrowCenter);
				temporalCenter.Translate(temporalScalar.X, temporalScalar.Y);
				Point newHead2 = GetMatrix().Transform(arrowStart);
				Point temporalNewHead2 = temporalCenter.Transform(newHead2);
				newHead2.X = temporalNewHead2.X;
				newHead2.Y = temporalNewHead2.Y;
				return GetInverseMatrix().Transform(newHead2);
			}
		}

		protected Point TailBase {
			get {
				return null;
			}
		}

		protected Point HeadBase {
			get {
				return null;
			}
		}

		protected string ArrowType {
			get { return arrowType; }
			set { arrowType = value; }
		}

		protected double DisplacedOffset {
			get { return displacedOffset; }
		}

		protected Point HeadStartDisplaced {
			get { return headStartDisplaced; }
		}

		protected Point HeadEndDisplaced {
			get { return headEndDisplaced; }
		}

		/// <summary>
		/// Returns an empty string rather than null when no line type was set.
		/// </summary>
		protected override string TypeString {
			get {
				if (lineType == null) {
						return "";
				}
				return lineType;
			}
		}

	}
}
