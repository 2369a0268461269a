/*
 * Builds the outline of a hollow, double-walled arrow from a parsed element. The arrow is either
 * straight or curved along an elliptical arc, and the outline is one closed spline of line,
 * cubic-curve and arc segments. Configure captures the element, and Process reads the arrowhead
 * flags and picks the curved or straight path. That path fills the shared point fields and
 * arrowWidth, then hands off to a builder that chains segments from those fields in drawing order.
 * Process then styles the spline and wraps it, with any no-go parts, in a composite shape. Cleanup
 * clears the element, spacing and width between uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Relies on inherited ArcProcessor geometry: center, the axis ends, arrowStart/arrowEnd,
	/// angularSize and the transform matrices. It adds a second outline, with each wall offset half
	/// the shaft spacing from the centerline.
	/// </summary>
	public class HollowArrowProcessor<E> : 
		ArcProcessor<E> where E : global::translator.Environment
	{
		private const int ARROW_SCALE_FACTOR = 10;
		private ParsedElement arrow;
		/// <summary>
		/// Points where the two walls meet an arrowhead base. They are assigned only when the
		/// matching arrowhead attribute is present.
		/// </summary>
		private Point startTopBegin = null, startBottomBegin = null, endTopBegin = null, endBottomBegin = null;
		/// <summary>
		/// spacing is the full gap between the walls, and every offset uses spacing / 2. arrowWidth
		/// is how far each barb reaches sideways from the arrow's axis.
		/// </summary>
		private double spacing, arrowWidth = 0;
		private bool arrowAtHead = false, arrowAtTail = false;

		private Point headBasePoint, tailBasePoint;//base points of head and tail
		/// <summary>
		/// In the curved case these lie on the line from arrowStart toward center, with topHead on
		/// the center side. In the straight case they sit perpendicular to the shaft.
		/// </summary>
		private Point topHead, bottomHead;//upper and lower point for the head base
		private Point topTail, bottomTail;//upper and lower point for the tail base

		/// <summary>
		/// Used only by the curved path, to offset the axis ends inward and outward.
		/// </summary>
		private double majorAxisAngle, minorAxisAngle;

		protected override String TypeString
		{
			// Joins the two style values with an underscore, or gives fillType alone when lineType
			// is null. For example, "Dashed" and "Solid" give "Dashed_Solid".
			get { return (lineType == null ? "" : lineType + "_") + fillType; }
		}

		/// <summary>
		/// arrowAtHead and arrowAtTail are not reset here because Process reassigns them on every
		/// run.
		/// </summary>
		protected override void Cleanup()
		{
			arrow = null;
			spacing = 0;
			arrowWidth = 0;

			base.Cleanup();
		}

		protected override void Configure()
		{
			base.Configure();
			// Process reads every attribute from this element, so Configure must run first.
			arrow = Element;
		}

		protected override void Process()
		{
			IShapeBuilderConfiguration result = null;
			SplineConfiguration graphicsConfiguration = null;
			List<IShapeBuilderConfiguration> allParts = 
				new List<IShapeBuilderConfiguration>();

			List<SegmentConfiguration> segments = 
				new List<SegmentConfiguration>();
			// Copied from the inherited shaft spacing before any offsets are computed, since both
			// path builders use it.
			spacing = shaftSpacing;

			arrowAtHead = arrow.HasAttribute("ArrowheadHead");
			arrowAtTail = arrow.HasAttribute("ArrowheadTail");

			// An AngularSize attribute marks a curved arrow; without it the arrow is straight.
			if (arrow.HasAttribute("AngularSize"))
				segments = ProcessCurvedHollowArrow(segments);
			else
				segments = ProcessStraightHollowArrow(segments);

			graphicsConfiguration = new
				SplineConfiguration(segments);

			// Read after the segments are built but before SetAttributesForDrawingElement runs, so
			// that call sees the updated values.
			if(arrow.HasAttribute("LineType"))
				lineType = arrow.GetAttribute("LineType");

			if(arrow.HasAttribute("FillType"))
				fillType = arrow.GetAttribute("FillType");

			SetAttributesForDrawingElement();

			//if its faded or it is filled we have to set the fill color,
			//it means with black color for the fading otherwise with the standard color
			//if both Faded and Filled then Faded becomes "dominant" on Filled
			if (Faded || Filled)
			{
				graphicsConfiguration.IsFill = true;

				if (Faded)
				{
					graphicsConfiguration.FillColor = FadedColor;
				}
			}

			if (Shaded)
			{
				graphicsConfiguration.IsShaded = true;
				graphicsConfiguration.ConfigurationGradient =
					translator.graphics.gradients.RadialGradient.GetOvalGradient(
					arrow.Id, Color);
			}

			// The builders leave one end cap implicit, relying on IsClosed to join the last point
			// back to the first. Miter joins keep the arrowhead corners sharp.
			graphicsConfiguration.Color = Color;
			graphicsConfiguration.IsClosed = true;
			graphicsConfiguration.IsDashed = Dashed;
			graphicsConfiguration.DashLength = DashLength;
			graphicsConfiguration.LineJoin = LineJoin.Miter;
			graphicsConfiguration.StrokeWidth = Width;
			allParts.Add(graphicsConfiguration);

			// Must come after path building, because arrowWidth is set there. It stays 0 for a
			// straight arrow with no arrowheads.
			if (arrow.HasAttribute("NoGo"))
				allParts.AddRange(GetNoGoParts(arrow.GetAttribute("NoGo"), arrowWidth));

			result = new CompositeShapeConfiguration("Hollow", allParts);
			((translator.graphics.shapes.builders.configurations.CompositeShapeConfiguration)result).ZOrder = ZOrder;
			ResultingConfiguration = result;
		}

		/// <summary>
		/// Works out the inner and outer walls, the arrowhead bases and the trimming angle, then
		/// picks a builder from the two arrowhead flags.
		/// </summary>
		private List<SegmentConfiguration> ProcessCurvedHollowArrow(List<SegmentConfiguration> segments)
		{
			//retrieving major axis angle to build hollow arched arrows
			majorAxisAngle = GeometricOperations.Angle(center, majorAxisEnd);
			//retrieving minor axis angle to build hollow arched arrows
			minorAxisAngle = GeometricOperations.Angle(center, minorAxisEnd);
			//retrieving the base points of head and tail
			headBasePoint = CalculateBasePoint(arrowStart, arrowEnd,
				center, angularSize, arrowCenterSize, true);
			tailBasePoint = CalculateBasePoint(arrowStart, arrowEnd,
				center, angularSize, arrowCenterSize, false);

			//retrieving angle between start point and headBasePoint
			double angleStartHeadBase =
				GeometricOperations.Angle(arrowStart, headBasePoint);
			//retrieving angle between end point and tailBasePoint
			double angleEndTailBase =
				GeometricOperations.Angle(arrowEnd, tailBasePoint);

			// These angles point from each end toward the center, so the offsets below move the
			// end points along the radius.
			double angleEndCenter =
				GeometricOperations.Angle(arrowEnd, center);
			double angleStartCenter =
				GeometricOperations.Angle(arrowStart, center);

			// The arrowhead trim angle, in radians. CalculateArc converts it to degrees and
			// subtracts it from the sweep, so each wall stops at an arrowhead base rather than at
			// the tip.
			double minusAngle =
				Math.Acos(
				GeometricOperations.Cosine(arrowStart, arrowEnd, headBasePoint))
				* 2;

			//retrieving the upper and lower top of head and tail of the arrow
			topHead =
				GeometricOperations.Offset(arrowStart, angleStartCenter,
				spacing / 2);
			// A negative distance moves away from the center, giving the outer wall's end point.
			bottomHead =
				GeometricOperations.Offset(arrowStart, angleStartCenter,
				-spacing / 2);
			topTail =
				GeometricOperations.Offset(arrowEnd, angleEndCenter,
				spacing / 2);
			bottomTail =
				GeometricOperations.Offset(arrowEnd, angleEndCenter,
				-spacing / 2);

			// Set whether or not any arrowhead exists, so GetNoGoParts always gets a nonzero width
			// for curved arrows.
			arrowWidth =
				GeometricOperations.Distance(headBasePoint, arrowStart);

			// Offsets the head base perpendicular to the start-to-base direction, giving where
			// each wall meets the arrowhead base.
			if (arrow.HasAttribute("ArrowheadHead"))
			{
				startTopBegin = GeometricOperations.Offset(headBasePoint,
					angleStartHeadBase + Math.PI / 2, spacing / 2);
				startBottomBegin = GeometricOperations.Offset(headBasePoint,
					angleStartHeadBase - Math.PI / 2, spacing / 2);
			}

			if (arrow.HasAttribute("ArrowheadTail"))
			{
				endTopBegin = GeometricOperations.Offset(tailBasePoint,
					angleEndTailBase - Math.PI / 2, spacing / 2);
				endBottomBegin = GeometricOperations.Offset(tailBasePoint,
					angleEndTailBase + Math.PI / 2, spacing / 2);
			}

			//MajorAxis ends for hollow instant
			Point toMajorAxisEndIn = GeometricOperations.Offset(majorAxisEnd,
				majorAxisAngle, -spacing / 2);
			// Moving the axis ends by -spacing/2 (In) or +spacing/2 (Out) gives the axes of the
			// inner and outer ellipses that carry the two walls.
			Point toMajorAxisEndOut = GeometricOperations.Offset(majorAxisEnd,
				majorAxisAngle, spacing / 2);

			//MinorAxis ends for hollow instant
			Point toMinorAxisEndIn = GeometricOperations.Offset(minorAxisEnd,
				minorAxisAngle, -spacing / 2);
			Point toMinorAxisEndOut = GeometricOperations.Offset(minorAxisEnd,
				minorAxisAngle, spacing / 2);

			//true if arrow starts from center
			bool isArrowStartCenter = true;

			// The single-arrowhead builder reuses one method, and the flag chooses whether the
			// head (start) or the tail (end) carries the arrowhead.
			if (arrowAtHead && arrowAtTail)
				segments = ProcessCurvedArrowHeadAndTail(segments, toMajorAxisEndIn,
					toMajorAxisEndOut, toMinorAxisEndIn, toMinorAxisEndOut, minusAngle);
			else if (arrowAtHead)
				segments = ProcessCurvedArrowHeadOrTail(segments, toMajorAxisEndIn,
					toMajorAxisEndOut, toMinorAxisEndIn, toMinorAxisEndOut, minusAngle, isArrowStartCenter);
			else if (arrowAtTail)
				segments = ProcessCurvedArrowHeadOrTail(segments, toMajorAxisEndIn,
					toMajorAxisEndOut, toMinorAxisEndIn, toMinorAxisEndOut, minusAngle, !isArrowStartCenter);
			else
				segments = ProcessCurvedArrowWithoutArrowhead(segments,
					toMajorAxisEndIn, toMajorAxisEndOut,
					toMinorAxisEndIn, toMinorAxisEndOut);

			return segments;
		}

		/// <summary>
		/// Offsets the centerline sideways for both walls and steps in from each end by the
		/// proportional arrowhead length to find the arrowhead bases.
		/// </summary>
		private List<SegmentConfiguration> ProcessStraightHollowArrow(List<SegmentConfiguration> segments)
		{

			double angle = GeometricOperations.Angle(arrowStart, arrowEnd);
			double arrowHeadProportionalLength = 0;
			bool arrowHeadFix = false;

			arrowHeadProportionalLength =
				CalculateProportionalArrowHeadLengthAndWid(arrowHeadFix);

			headBasePoint =
				GeometricOperations.Offset(arrowStart, angle,
				arrowHeadProportionalLength);
			// Moves back from arrowEnd toward arrowStart by the same length that the head base
			// moves forward.
			tailBasePoint =
				GeometricOperations.Offset(arrowEnd, angle,
				-arrowHeadProportionalLength);

			// angle - π/2 and angle + π/2 are the two perpendiculars, putting top and bottom
			// spacing/2 either side of the shaft.
			topHead =
				GeometricOperations.Offset(arrowStart, angle - Math.PI / 2,
				spacing / 2);
			bottomHead =
				GeometricOperations.Offset(arrowStart, angle + Math.PI / 2,
				spacing / 2);
			topTail =
				GeometricOperations.Offset(arrowEnd, angle - Math.PI / 2,
				spacing / 2);
			bottomTail =
				GeometricOperations.Offset(arrowEnd, angle + Math.PI / 2,
				spacing / 2);

			if (arrowAtHead)
			{
				// startTopBegin comes from bottomHead, so it lies on the same wall as bottomHead,
				// at the arrowhead base.
				startTopBegin =
					GeometricOperations.Offset(bottomHead, angle,
					arrowHeadProportionalLength);
				startBottomBegin =
					GeometricOperations.Offset(topHead, angle,
					arrowHeadProportionalLength);
				// Both assignments equal the proportional length, so the barbs reach as far
				// sideways as the head is long. For example, a length of 10 gives barbs 10 out on
				// each side.
				arrowWidth =
					GeometricOperations.Distance(headBasePoint, arrowStart);
			}

			if (arrowAtTail)
			{
				endTopBegin =
					GeometricOperations.Offset(bottomTail, angle,
					-arrowHeadProportionalLength);
				endBottomBegin =
					GeometricOperations.Offset(topTail, angle,
					-arrowHeadProportionalLength);
				arrowWidth =
					GeometricOperations.Distance(tailBasePoint, arrowEnd);
			}

			bool isHead = true;

			// The far end's cap in the one-arrowhead case is left to the spline's IsClosed flag.
			if (arrowAtHead && !arrowAtTail)
				segments = ProcessStraightArrowHeadOrTail(segments, isHead);
			else if (!arrowAtHead && arrowAtTail)
			{
				isHead = false;
				segments = ProcessStraightArrowHeadOrTail(segments, isHead);
			}
			else if (arrowAtHead && arrowAtTail)
				segments = ProcessStraightArrowHeadAndTail(segments);
			else
				segments = ProcessStraightArrowWithoutArrowhead(segments);

			return segments;
		}

		/// <summary>
		/// Traces one wall between the two arrowhead bases, then the first arrowhead, the other
		/// wall, and the second arrowhead. The sign of angularSize swaps endpoints and ellipses so
		/// the trace keeps one direction.
		/// </summary>
		private List<SegmentConfiguration> ProcessCurvedArrowHeadAndTail(
			List<SegmentConfiguration> segments, Point majorAxisEndIn, Point majorAxisEndOut,
			Point minorAxisEndIn, Point minorAxisEndOut, double minusAngle)
		{
			// The trim angle is doubled because both ends of each wall are shortened for an
			// arrowhead.
			double angle = minusAngle * 2;
			segments.AddRange(
				CalculateArc(
					angularSize < 0 ? startTopBegin : endTopBegin,
					angularSize < 0 ? endTopBegin : startTopBegin,
					angularSize < 0 ? majorAxisEndOut : majorAxisEndIn,
					angularSize < 0 ? minorAxisEndOut : minorAxisEndIn, center,
					false, angle));
			segments.
				AddRange(
					GetArrowHead(angularSize < 0 ? arrowEnd : arrowStart,
						angularSize < 0 ? tailBasePoint : headBasePoint, arrowWidth,
						angularSize < 0 ? false : true));
			// The inverse flag is the opposite of the first arc's, so the second wall is walked
			// back toward where the first one started.
			segments.AddRange(
				CalculateArc(
					angularSize < 0 ? startBottomBegin : endBottomBegin,
					angularSize < 0 ? endBottomBegin : startBottomBegin,
					angularSize < 0 ? majorAxisEndIn : majorAxisEndOut,
					angularSize < 0 ? minorAxisEndIn : minorAxisEndOut,
					center, true, angle));
			segments.
				AddRange(
					GetArrowHead(angularSize < 0 ? arrowStart : arrowEnd,
						angularSize < 0 ? headBasePoint : tailBasePoint, arrowWidth,
						angularSize < 0 ? false : true));

			return segments;
		}

		/// <summary>
		/// Runs the far-end wall to the arrowhead base, then the arrowhead, then back along the
		/// other wall. The sign of angularSize picks the inner or outer ellipse for each wall.
		/// </summary>
		private List<SegmentConfiguration> ProcessCurvedArrowHeadOrTail(
			List<SegmentConfiguration> segments, Point majorAxisEndIn, Point majorAxisEndOut,
			Point minorAxisEndIn, Point minorAxisEndOut, double minusAngle, bool isHead)
		{
			// Only one arrowhead is present, so the undoubled trim angle is used.
			if (!(angularSize < 0))
			{
				segments.
					AddRange(
						CalculateArc(isHead ? topTail : endTopBegin,
							isHead ? startTopBegin : topHead,
							majorAxisEndIn, minorAxisEndIn, center, isHead ? false : true, minusAngle));
			}
			else
			{
				segments.
					AddRange(
						CalculateArc(isHead ? startTopBegin : bottomHead,
							isHead ? bottomTail : endTopBegin,
							majorAxisEndOut, minorAxisEndOut, center,
							isHead ? true : false, minusAngle));
			}
			segments.AddRange(GetArrowHead(isHead ? arrowStart : arrowEnd,
				isHead ? headBasePoint : tailBasePoint, arrowWidth,
				isHead ? true : false));
			// The second wall uses the opposite ellipse and inverse flag from the first, so the
			// outline comes back along the other side.
			if (angularSize < 0)
			{
			segments.AddRange(
						CalculateArc(isHead ? startBottomBegin : topHead,
							isHead ? topTail : endBottomBegin,
							majorAxisEndIn, minorAxisEndIn, center,
							isHead ? false : true, minusAngle));
			}
			else
			{
				segments.AddRange(
					CalculateArc(isHead ? bottomTail : endBottomBegin,
						isHead ? startBottomBegin : bottomHead,
						majorAxisEndOut, minorAxisEndOut, center,
						isHead ? true : false, minusAngle));
			}

			return segments;
		}
		/// <summary>
		/// Both arcs pass no trim angle, so each wall sweeps the full angularSize. A straight
		/// segment caps the head end, and closing the spline caps the tail end.
		/// </summary>
		private List<SegmentConfiguration> ProcessCurvedArrowWithoutArrowhead(
			List<SegmentConfiguration> segments, Point majorAxisEndIn, Point majorAxisEndOut,
			Point minorAxisEndIn, Point minorAxisEndOut)
		{
			//going from top to the bottom of the tail
			segments.AddRange(
				CalculateArc(angularSize < 0 ? topHead : bottomTail,
					angularSize < 0 ? topTail : bottomHead, angularSize < 0 ? majorAxisEndIn :
					majorAxisEndOut,
					angularSize < 0 ? minorAxisEndIn : minorAxisEndOut, center,
					angularSize < 0 ? true : false));

			segments.Add(new SegmentConfiguration(
				angularSize < 0 ? topHead : bottomHead,
				angularSize < 0 ? bottomHead : topHead));

			//going from bottom to top of the head
			segments.AddRange(CalculateArc(angularSize < 0 ? bottomHead : topTail,
				angularSize < 0 ? bottomTail : topHead, angularSize < 0 ? majorAxisEndOut :
				majorAxisEndIn,
				angularSize < 0 ? minorAxisEndOut : minorAxisEndIn, center,
				angularSize < 0 ? false : true));
			return segments;
		}

		/// <summary>
		/// The first side line ends where the arrowhead starts, and the arrowhead ends where the
		/// second side line begins, so the segments chain end to start.
		/// </summary>
		private List<SegmentConfiguration> ProcessStraightArrowHeadOrTail(
			List<SegmentConfiguration> segments, bool isHead)
		{
			// With isHead, the side runs from the tail's bottom point to the head base; otherwise
			// it runs from the head's bottom point to the tail base.
			segments.Add(new SegmentConfiguration(isHead ? bottomTail : bottomHead,
				isHead ? startTopBegin : endTopBegin));

			segments.AddRange(
				GetArrowHead(isHead ? arrowStart : arrowEnd,
				isHead ? headBasePoint : tailBasePoint, arrowWidth,
				isHead ? true : false));

			segments.Add(new SegmentConfiguration(isHead ?
				startBottomBegin : endBottomBegin,
				isHead ? topTail : topHead));

			return segments;
		}

		/// <summary>
		/// Both arrowheads are drawn with inverse false because each is traversed relative to its
		/// own base-to-tip direction, which already reverses between the two ends.
		/// </summary>
		private List<SegmentConfiguration> ProcessStraightArrowHeadAndTail(
			List<SegmentConfiguration> segments)
		{
			segments.AddRange(
				GetArrowHead(arrowEnd, tailBasePoint, arrowWidth, false));

			segments.Add(new SegmentConfiguration(endBottomBegin, startBottomBegin));

			segments.AddRange(
				GetArrowHead(arrowStart, headBasePoint, arrowWidth, false));

			segments.Add(new SegmentConfiguration(startTopBegin, endTopBegin));
			return segments;
		}

		private List<SegmentConfiguration> ProcessStraightArrowWithoutArrowhead(
			List<SegmentConfiguration> segments)
		{
			// Four explicit edges: the bottom wall, the head cap, the top wall and the tail cap.
			segments.Add(new SegmentConfiguration(bottomTail, bottomHead));
			segments.Add(new SegmentConfiguration(bottomHead, topHead));
			segments.Add(new SegmentConfiguration(topHead, topTail));
			segments.Add(new SegmentConfiguration(topTail, bottomTail));
			return segments;
		}

		/// <summary>
		/// Returns four segments that run from one wall edge out to a barb, to the tip, to the
		/// other barb and back in to the other wall edge. inverse reverses which side the trace
		/// starts from.
		/// </summary>
		public List<SegmentConfiguration> GetArrowHead(Point head,
			Point basePoint, double arrowWidth, bool inverse)
		{
			List<SegmentConfiguration> segments =
				new List<SegmentConfiguration>();

			double angle = GeometricOperations.Angle(basePoint, head);

			double temp = angle + Math.PI / 2;

			// p1 and p3 are where the walls meet the base, spacing/2 out, and p2 and p4 are the
			// barb corners, arrowWidth out. For example, spacing 4 and width 10 give 2 and 10
			// units either side of basePoint.
			Point p1 = GeometricOperations.Offset(basePoint, temp, spacing / 2);
			Point p2 = GeometricOperations.Offset(basePoint, temp, arrowWidth);

			temp = angle - Math.PI / 2;

			Point p3 = GeometricOperations.Offset(basePoint, temp, spacing / 2);
			Point p4 = GeometricOperations.Offset(basePoint, temp, arrowWidth);

			if (inverse)
			{
				segments.Add(new SegmentConfiguration(p3, p4));
				segments.Add(new SegmentConfiguration(p4, head));
				segments.Add(new SegmentConfiguration(head, p2));
				segments.Add(new SegmentConfiguration(p2, p1));
			}
			else
			{
				segments.Add(new SegmentConfiguration(p1, p2));
				segments.Add(new SegmentConfiguration(p2, head));
				segments.Add(new SegmentConfiguration(head, p4));
				segments.Add(new SegmentConfiguration(p4, p3));
			}
			return segments;
		}

		/// <summary>
		/// Overload without trimming: passes 0, so the full |angularSize| is swept.
		/// </summary>
		public List<SegmentConfiguration> CalculateArc(Point head, Point tail,
			Point majorAxisEnd, Point minorAxisEnd, Point center, bool inverse)
		{
			return CalculateArc(head, tail, majorAxisEnd, minorAxisEnd, center, inverse, 0);
		}
		/// <summary>
		/// Builds one wall as cubic curves, or as a single elliptical arc when the axes are
		/// perpendicular. inverse reverses the traversal.
		/// </summary>
		public List<SegmentConfiguration> CalculateArc(Point head, Point tail,
			Point majorAxisEnd, Point minorAxisEnd, Point center, bool inverse, double minusAngle)
		{
			List<SegmentConfiguration> segments =
				new List<SegmentConfiguration>();

			// Subtracts the trim angle from the sweep and negates the result. For example,
			// angularSize -120 with minusAngle π/6 gives 120 - 30 = 90, then -90.
			double actualAngularSize = Math.Abs(angularSize) - GeometricOperations.RadiansToDegrees(minusAngle);
			actualAngularSize = -actualAngularSize;

			double angleBetweenAxis =
				GeometricOperations.Angle(new Line(center, majorAxisEnd)) -
				GeometricOperations.Angle(new Line(center, minorAxisEnd));

			// Rounded to whole degrees, so only axes within half a degree of perpendicular take
			// the simple arc branch.
			int degreeBetweenAxis =
				(int)Math.Round(
				GeometricOperations.RadiansToDegrees(angleBetweenAxis));

			if (Math.Abs(degreeBetweenAxis) != 90)
			{
				// Maps the points into the transformed space of matrix and measures the radius and
				// start angle there. tail and minorAxisEnd are not consulted in this branch, so
				// the end point comes from the sweep alone.
				Point transformedHead = matrix.Transform(head);
				Point transformedCenter = matrix.Transform(center);

				//set the horizontal axes
				double xRadius = GeometricOperations.
					Distance(transformedCenter, transformedHead);

				double transformedAngle = Math.Atan2(transformedHead.Y - transformedCenter.Y,
					transformedHead.X - transformedCenter.X);

				transformedAngle = GeometricOperations.RadiansToDegrees(transformedAngle);

				Point theMajorAxis = new Point(transformedCenter.X + xRadius, transformedCenter.Y);

				// Adds 90 degrees to the head's angle before asking the inherited helper for the
				// arc's points.
				List<Point> pointList =
					CalculateTransformedArcPoints(transformedCenter, theMajorAxis,
					transformedAngle + 90, actualAngularSize);


				if (pointList.Count > 0)
				{
					for (int i = 0; i < pointList.Count; i++)
					{
						// Writes the back-transformed coordinates into the existing points, so
						// pointList ends up in drawing coordinates.
						Point tempTransf = inverseMatrix.
							Transform(pointList[i]);
						pointList[i].X = tempTransf.X;
						pointList[i].Y = tempTransf.Y;
					}
				}
				if (!inverse)
				{
					// Reads the points as cubic curves sharing end points, starting at index 1 and
					// stepping by 3. For example, with 9 points this gives curves 1–4 and 4–7, and
					// indexes 0 and 8 are not used.
					for (int i = 1; i + 3 < pointList.Count - 1; i = i + 3)
					{
						Point start = pointList[i];
						Point startControl = pointList[i + 1];
						Point endControl = pointList[i + 2];
						Point end = pointList[i + 3];

						CubicCurveConfiguration curve =
							new CubicCurveConfiguration(
							start, end,
							startControl, endControl);
						segments.Add(curve);
					}
				}
				else
				{
					// Walks the same curves backwards. With 9 points, i goes 7 then 4, giving
					// curves 7→4 and 4→1.
					for (int i = pointList.Count - 2; i - 3 > 0; i = i - 3)
					{
						Point start = pointList[i];
						Point startControl = pointList[i - 1];
						Point endControl = pointList[i - 2];
						Point end = pointList[i - 3];

						CubicCurveConfiguration curve =
							new CubicCurveConfiguration(
							start, end,
							startControl, endControl);
						segments.Add(curve);
					}
				}
			}
			else
			{
				// Writes the inherited xRadius and yRadius fields, unlike the local xRadius in the
				// other branch.
				xRadius = GeometricOperations.
					Distance(center, majorAxisEnd);
				yRadius = GeometricOperations.
					Distance(center, minorAxisEnd);

				if (!inverse)
				{
					// The large-arc flag is set when the remaining sweep is at least 180 degrees.
					// Because the sweep was negated, the direction flag is false unless the trim
					// exceeds |angularSize|.
					segments.Add(new ArcConfiguration(head, tail,
					xRadius, yRadius, 0, (Math.Abs(actualAngularSize) >= 180),
					(actualAngularSize > 0)));
				}
				else
				{
					// Swaps the endpoints and inverts the direction flag, so the same arc is
					// traced from tail to head.
					segments.Add(new ArcConfiguration(tail, head,
					xRadius, yRadius, 0, (Math.Abs(actualAngularSize) >= 180),
					(actualAngularSize < 0)));
				}
			}

			return segments;
		}
	}
}
