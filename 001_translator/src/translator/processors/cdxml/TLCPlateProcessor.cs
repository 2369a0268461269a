/*
 * Turns a parsed TLC plate element into one composite shape configuration named TlcPlate.
 * Configure reads the four corners and the origin and solvent-front fractions, and Process relies
 * on those fields. Process reads the display flags, derives plate lengths and step angles, and
 * adds, in order, the border quad, dashed origin and solvent-front lines, side ticks, and per lane
 * a marker segment and a TLCLane group of spots. Per-spot limits are stored in fields that the
 * spot builders read, so Process sets them before calling those builders. Cleanup resets every
 * instance field declared here.
 */
namespace translator.processors.cdxml {
	using System;
	using System.Collections.Generic;
	using translator;
	using translator.cdxml;
	using translator.graphics;
	using translator.graphics.gradients;
	using translator.graphics.shapes.builders.configurations;
	using translator.utils;

	public class TLCPlateProcessor<E> : EmbeddedObjectProcessor<E> where E : translator.Environment {
		/// <summary>
		/// Plate height above which side ticks switch from quarter steps to tenth steps; a height
		/// of exactly 250 still uses quarters.
		/// </summary>
		private static int theTickSideLimit = 250;
		private Point myBottomLeft;
		private Point myBottomRight;
		private Point myTopLeft;
		private Point myTopRight;
		/// <summary>
		/// Fraction of the plate height measured down from the top edge to the solvent front;
		/// myOriginFraction below is measured up from the bottom edge instead.
		/// </summary>
		private double mySolventFrontFraction;
		private double myOriginFraction;
		private Color mySpotColor;
		private bool myIsShowOrigin, myIsShowSolventFrontFraction, myIsShowBorders, myIsSideTicks, myIsTransparent;

		// Derived Values
		private double myHeightAngle;
		/// <summary>
		/// Angle of the bottom edge, BottomLeft to BottomRight; lane centres and tick lengths step
		/// along it, while myHeightAngle, from the right edge, steps distances up the plate.
		/// </summary>
		private double myWidthAngle;
		/// <summary>
		/// Tilt of the left edge from vertical in radians; used to rotate oval spot points and as
		/// the base direction for tail shifts.
		/// </summary>
		private double  myTlcPlateAngle;
		private double myTlcPlateHeight;
		private double myTlcPlateWidth;
		/// <summary>
		/// Per-spot limits recomputed in Process for each spot and read by
		/// GetSpotConfigurationTransformed and GetOvalSplineConfiguration to clamp spot size and
		/// tail to the plate.
		/// </summary>
		private double myMaxTail;
		private double myMaxWidth;
		private double myMaxHeight;
		/// <summary>
		/// Size and tail of the spot being built, each parsed from the spot's attribute and divided
		/// by 65536.
		/// </summary>
		private double mySpotWidth;
		private double mySpotHeight;
		private double mySpotTail;

		//Contructors--------------------------------------------------------------
		public TLCPlateProcessor() {
		}

		/// <summary>
		/// Reads the corner points and both fractions; double.Parse uses the current culture and
		/// throws when a fraction's text is not a number, so a malformed element fails here.
		/// </summary>
		protected override void Configure() {
			base.Configure();
			this.myBottomLeft = CDXMLProcessor<E>.ParseCoords(Element.GetAttribute("BottomLeft"), Element);
			this.myBottomRight = CDXMLProcessor<E>.ParseCoords(Element.GetAttribute("BottomRight"), Element);
			this.myTopLeft = CDXMLProcessor<E>.ParseCoords(Element.GetAttribute("TopLeft"), Element);
			this.myTopRight = CDXMLProcessor<E>.ParseCoords(Element.GetAttribute("TopRight"), Element);
			this.myOriginFraction = double.Parse(Element.GetAttribute("OriginFraction"));
			this.mySolventFrontFraction = double.Parse(Element.GetAttribute("SolventFrontFraction"));
		}

		/// <summary>
		/// Returns every field declared here to its default before the base cleanup, so none of
		/// this plate's corners, flags or spot limits remain on the instance.
		/// </summary>
		protected override void Cleanup() {
			//properties
			this.myBottomLeft = null;
			this.myBottomRight = null;
			this.myTopLeft = null;
			this.myTopRight = null;
			this.mySolventFrontFraction = 0;
			this.myOriginFraction = 0;
			this.mySpotColor = null;

			this.myIsShowOrigin = false;
			this.myIsShowSolventFrontFraction = false;
			this.myIsShowBorders = false;
			this.myIsSideTicks = false;
			this.myIsTransparent = false;

			//derived                               
			this.myHeightAngle = 0;
			this.myWidthAngle = 0;
			this.myTlcPlateAngle = 0;
			this.myTlcPlateHeight = 0;
			this.myTlcPlateWidth = 0;
			this.myMaxTail = 0;
			this.myMaxWidth = 0;
			this.myMaxHeight = 0;
			this.mySpotWidth = 0;
			this.mySpotHeight = 0;
			this.mySpotTail = 0;

			base.Cleanup();
		}

		protected override void Process() {
			CDXMLEnvironment environment = this.Environment as CDXMLEnvironment;
			ParsedElement element = this.Element;
			SplineConfiguration plateBg = null;
			List<Point> listOfPoints = new List<Point>();
			List<IShapeBuilderConfiguration> listOfResultingConfigurations = new List<IShapeBuilderConfiguration>();
			// Left-edge tilt as atan2 of horizontal over vertical run: TopLeft (100,50) and
			// BottomLeft (100,250) give atan2(0,200) = 0; moving TopLeft to (120,50) gives
			// atan2(20,200), about 0.0997 rad.
			this.myTlcPlateAngle = Math.Atan2(this.myTopLeft.X - this.myBottomLeft.X, this.myBottomLeft.Y - this.myTopLeft.Y);
			//attribute parsing
			if (StringUtils.EqualsIgnoreCase(element.GetAttribute("ShowBorders"), "yes")) {
				this.myIsShowBorders = true;
			} else {
				this.myIsShowBorders = false;
			}
			if (StringUtils.EqualsIgnoreCase(element.GetAttribute("ShowOrigin"), "yes")) {
				this.myIsShowOrigin = true;
			} else {
				this.myIsShowOrigin = false;
			}
			if (StringUtils.EqualsIgnoreCase(element.GetAttribute("ShowSolventFront"), "yes")) {
				this.myIsShowSolventFrontFraction = true;
			} else {
				this.myIsShowSolventFrontFraction = false;
			}
			if (StringUtils.EqualsIgnoreCase(element.GetAttribute("ShowSideTicks"), "yes")) {
				this.myIsSideTicks = true;
			} else {
				this.myIsSideTicks = false;
			}
			if (StringUtils.EqualsIgnoreCase(element.GetAttribute("Transparent"), "yes")) {
				this.myIsTransparent = true;
			} else {
				this.myIsTransparent = false;
			}
			//background and borders              
			if (this.myIsShowBorders) {
				listOfPoints.Add(this.myTopLeft);
				listOfPoints.Add(this.myTopRight);
				listOfPoints.Add(this.myBottomRight);
				listOfPoints.Add(this.myBottomLeft);
				plateBg = new SplineConfiguration(listOfPoints, true);
				if (!this.myIsTransparent) {
					plateBg.FillColor = CDXMLProcessor<E>.ConvertColor(environment.BackgroundColor);
					plateBg.IsFill = true;
				} else {
					plateBg.IsFill = false;
				}
				plateBg.Color = this.Color;
				plateBg.StrokeWidth = this.lineWidth;
				plateBg.LineJoin = LineJoin.Miter;
				listOfResultingConfigurations.Add(plateBg);
			}
			//calculations
			this.myTlcPlateHeight = GeometricOperations.Distance(this.myBottomLeft, this.myTopLeft);
			this.myTlcPlateWidth = GeometricOperations.Distance(this.myTopLeft, this.myTopRight);
			this.myHeightAngle = GeometricOperations.Angle(this.myBottomRight, this.myTopRight);
			this.myWidthAngle = GeometricOperations.Angle(this.myBottomLeft, this.myBottomRight);
			// Origin ends sit OriginFraction of the height above the bottom corners, solvent-front
			// ends SolventFrontFraction of the height below the top corners. Example: height 200
			// with both fractions 0.1 puts the origin 20 up and the front 20 down, leaving
			// deltaElutionY of 160, the run that Rf and the ticks are scaled over.
			Point originLeft = GeometricOperations.Offset(this.myBottomLeft, this.myHeightAngle, this.myTlcPlateHeight * this.myOriginFraction);
			Point originRight = GeometricOperations.Offset(this.myBottomRight, this.myHeightAngle, this.myTlcPlateHeight * this.myOriginFraction);
			Point solvTopLeft = GeometricOperations.Offset(this.myTopLeft, this.myHeightAngle, -(this.myTlcPlateHeight * this.mySolventFrontFraction));
			Point solvTopRight = GeometricOperations.Offset(this.myTopRight, this.myHeightAngle, -(this.myTlcPlateHeight * this.mySolventFrontFraction));
			//distance between elution line segments
			double deltaElutionY = GeometricOperations.Distance(originLeft, solvTopLeft);
			//show origin and solvent front
			if (this.myIsShowOrigin) {
				listOfResultingConfigurations.Add(this.GetFractionLineConfiguration(originLeft, originRight));
			}
			if (this.myIsShowSolventFrontFraction) {
				listOfResultingConfigurations.Add(this.GetFractionLineConfiguration(solvTopLeft, solvTopRight));
			}
			//show side ticks (fractionary divisions)
			if (this.myIsSideTicks) {
				// The i < 0.99 bound stops before the solvent front: quarter steps give 3 levels
				// (0.25, 0.5, 0.75) and tenth steps 9, since the summed tenths reach about
				// 0.9999999 and are excluded.
				List<IShapeBuilderConfiguration> sideTicks = new List<IShapeBuilderConfiguration>();
				double tickIncrement = 0.25;
				if (this.myTlcPlateHeight > TLCPlateProcessor<E>.theTickSideLimit) tickIncrement = 0.10;
				// Each tick runs 3 line widths inward, from the left edge along the width angle
				// and from the right edge against it.
				double tickWidth = 3 * this.lineWidth;
				// Both walkers start on the origin line and advance cumulatively by deltaElutionY
				// times the step each pass; the loop counter only bounds the count and is not used
				// in the geometry.
				Point tickTmpLeft = GeometricOperations.Offset(this.myBottomLeft, this.myHeightAngle, this.myOriginFraction * this.myTlcPlateHeight);
				Point tickTmpRight = GeometricOperations.Offset(this.myBottomRight, this.myHeightAngle, this.myOriginFraction * this.myTlcPlateHeight);
         	Point tickAux1, tickAux2;
				for (double i = tickIncrement; i < 0.99; i += tickIncrement) {
					tickTmpLeft = GeometricOperations.Offset(tickTmpLeft, this.myHeightAngle, deltaElutionY * tickIncrement);
					tickAux1 = GeometricOperations.Offset(tickTmpLeft, this.myWidthAngle, tickWidth);
					tickTmpRight = GeometricOperations.Offset(tickTmpRight, this.myHeightAngle, deltaElutionY * tickIncrement);
					tickAux2 = GeometricOperations.Offset(tickTmpRight, this.myWidthAngle, -tickWidth);
					sideTicks.Add(this.GetSideTick(tickTmpLeft, tickAux1));
					sideTicks.Add(this.GetSideTick(tickTmpRight, tickAux2));
				}
				// Two ticks per level, so 6 or 18 segments go into one TLCSideTicks group.
				listOfResultingConfigurations.Add(new CompositeShapeConfiguration("TLCSideTicks", sideTicks));
			}
			//gets the equidistance between the lanes
			double deltaWidth = GeometricOperations.Distance(this.myBottomLeft, this.myBottomRight) / element.Elements.Count;
			// Half-length of each lane marker, which straddles the origin line along the height
			// angle.
			double distanceBetweenSegmentPoints = 3 * this.lineWidth;

			ComparatorTLCPlateProcessor comparator = new ComparatorTLCPlateProcessor();
			List<ParsedElement> sortedLanes = new List<ParsedElement>();
			sortedLanes.AddRange(element.GetElements("TLCLane"));
			// Lane numbering, and so position, follows TlcSpotOrder rather than document order;
			// List.Sort is not stable, so lanes with equal orders may come out in either order.
			sortedLanes.Sort(comparator);
			int lane = 0;
			foreach (ParsedElement laneElement in sortedLanes) {
				lane++;
				List<IShapeBuilderConfiguration> laneList = new List<IShapeBuilderConfiguration>();
				Point laneCenter = GeometricOperations.Offset(originLeft, this.myWidthAngle, deltaWidth * lane);
				Point segmentUpper = GeometricOperations.Offset(laneCenter, this.myHeightAngle, distanceBetweenSegmentPoints);
				Point segmentLower = GeometricOperations.Offset(laneCenter, this.myHeightAngle, -distanceBetweenSegmentPoints);
				SegmentConfiguration lineSegment = new SegmentConfiguration(segmentUpper, segmentLower);
				lineSegment.StrokeWidth = this.lineWidth;
				lineSegment.Color = this.color;
				listOfResultingConfigurations.Add(lineSegment);
				//  proceed for every TLC spot
				foreach (ParsedElement spot in laneElement.Elements) {
					ParsedElement spotColorElement = null;
					// The spot's first Color child sets its colour; without one the environment
					// foreground colour is used.
					if (spot.GetElements("Color").Count > 0) {
						spotColorElement = spot.GetElements("Color")[0];
					} else {
						spotColorElement = environment.ForegroundColor;
					}
					this.mySpotColor = CDXMLProcessor<E>.ConvertColor(spotColorElement);
					// curveType is an inherited field, set for each spot and passed to the spot
					// builders; 0 when the spot has no CurveType attribute.
					if (spot.HasAttribute("CurveType")) {
						this.curveType = int.Parse(spot.GetAttribute("CurveType"));
					} else {
						this.curveType = 0;
					}
					double rf = double.Parse(spot.GetAttribute("Rf"));
					this.mySpotWidth = double.Parse(spot.GetAttribute("Width")) / 65536.0;
					this.mySpotHeight = double.Parse(spot.GetAttribute("Height")) / 65536.0;
					this.mySpotTail = double.Parse(spot.GetAttribute("Tail")) / 65536.0;
					// real is the same origin-to-front distance as deltaElutionY.
					double real = GeometricOperations.Distance(solvTopLeft, originLeft);
					// Max width is twice the plate width over lanes plus one: 300 wide with 2
					// lanes gives 200. Max height is twice the smaller of the spot's distances to
					// the bottom (height × origin + real × Rf) and to the top (height × front +
					// real × (1 − Rf)); height 200, fractions 0.1, real 160, Rf 0.5 give 100 and
					// 100, so 200. Max tail is the bottom distance minus half the spot height,
					// never below minus the plate height.
					this.myMaxWidth = (this.myTlcPlateWidth / (sortedLanes.Count + 1)) * 2;
					this.myMaxHeight = Math.Min((this.myTlcPlateHeight * this.myOriginFraction + real * rf), (this.myTlcPlateHeight * this.mySolventFrontFraction + real * (1 - rf))) * 2;
					this.myMaxTail = Math.Max((this.myTlcPlateHeight * this.myOriginFraction + real * rf) - mySpotHeight / 2, -this.myTlcPlateHeight);
					// The spot centre is Rf of the origin-to-front run above the lane centre, so
					// Rf 0 lies on the origin line and Rf 1 on the solvent front.
					Point spotCenter = GeometricOperations.Offset(laneCenter, this.myHeightAngle, deltaElutionY * rf);
					if (!StringUtils.EqualsIgnoreCase("Image", spot.Name)) {
						// no images
						if ((!(mySpotTail == 0)) || Math.Abs(this.mySpotHeight - this.mySpotWidth) > 0.01) {
							List<SplineConfiguration> spotConfigTransQty = this.GetSpotConfigurationTransformed(spotCenter, this.curveType);
							for (int spc = 0; spc < spotConfigTransQty.Count; spc++) {
								laneList.Add(spotConfigTransQty[spc]);
							}
						} else {
							List<EllipseConfiguration> spotConfigQty = this.GetSpotConfiguration(spotCenter, this.curveType);
							for (int spc = 0; spc < spotConfigQty.Count; spc++) {
								laneList.Add(spotConfigQty[spc]);
							}
						}
					} else {
						// Image spots use the first EmbeddedObject child, with the plate tilt,
						// spot centre and this processor's z-order.
						ImageConfiguration spotConfigQty = this.GetImageConfiguration(spot.GetElements("EmbeddedObject")[0], this.myTlcPlateAngle, spotCenter, this.zOrder);
						laneList.Add(spotConfigQty);
					}
				} // end for each  spot
				// The lane's spots form one TLCLane group; its marker segment went into the plate
				// list directly, outside that group.
				listOfResultingConfigurations.Add(new CompositeShapeConfiguration("TLCLane", laneList));
			} // end foreach lane
			// Everything is gathered, in the order added, into one TlcPlate composite with the
			// processor's z-order, stored in both myResultingConfiguration and
			// ResultingConfiguration.
			this.myResultingConfiguration = new CompositeShapeConfiguration("TlcPlate", listOfResultingConfigurations);
			((CompositeShapeConfiguration)this.myResultingConfiguration).ZOrder = this.zOrder;
			this.ResultingConfiguration = this.myResultingConfiguration;
		} // end Process

		/// <summary>
		/// Returns the inherited lineType, or an empty string when it is null.
		/// </summary>
		protected string GetTypeString() {
			if (this.lineType == null) {
				return "";
			} else {
				return this.lineType;
			}
		}

		public SegmentConfiguration GetSideTick(Point begin, Point end) {
			SegmentConfiguration tick = new SegmentConfiguration(begin, end);
			tick.StrokeWidth = this.lineWidth;
			tick.Color = this.color;
			return tick;
		}

		/// <summary>
		/// Dashed segment for the origin and solvent-front lines, with dash length taken from
		/// hashSpacing.
		/// </summary>
		public SegmentConfiguration GetFractionLineConfiguration(Point begin, Point end) {
			SegmentConfiguration solvLine = new SegmentConfiguration(begin, end);
			solvLine.StrokeWidth = this.lineWidth;
			solvLine.Color = this.color;
			solvLine.IsDashed = true;
			solvLine.DashLength = this.hashSpacing;
			return solvLine;
		}

		/// <summary>
		/// Builds a spot as an ellipse with radii of half the spot width and height, rotated by the
		/// width angle in degrees, preceded in the list by an outer ring when the style array has 1
		/// at index 9.
		/// </summary>
		public List<EllipseConfiguration> GetSpotConfiguration(Point center, int curveType) {
			List<EllipseConfiguration> spotConfigurationList = new List<EllipseConfiguration>();
			EllipseConfiguration spotEllipse = null;
			EllipseConfiguration spotRing = null;
			CDXMLEnvironment env = this.Environment as CDXMLEnvironment;
			double asteriskBoldWidth = this.boldWidth;
			double halfSpotWidthSpot = this.mySpotWidth / 2;
			double halfSpotHeightSpot = this.mySpotHeight / 2;

			spotEllipse = new EllipseConfiguration(center, halfSpotWidthSpot, halfSpotHeightSpot, GeometricOperations.RadiansToDegrees(this.myWidthAngle));
			spotEllipse.Color = this.mySpotColor;
			bool fillLine = false;
			// Each style index is checked against the array length first, so a shorter array just
			// skips that option.
			int[] curveStyle = GetCurveStyle(curveType);
			if (curveStyle.Length > 9 && curveStyle[9] == 1) {
				// The ring's radii add boldWidth: a 10 by 6 spot with boldWidth 2 gets a ring of
				// radii 7 and 5 around the spot's 5 and 3.
				halfSpotWidthSpot = this.mySpotWidth / 2 + this.boldWidth;
				halfSpotHeightSpot = this.mySpotHeight / 2 + this.boldWidth;
				spotRing = new EllipseConfiguration(center, halfSpotWidthSpot, halfSpotHeightSpot, GeometricOperations.RadiansToDegrees(this.myWidthAngle));
				spotRing.StrokeWidth = this.lineWidth;
				spotRing.Color = this.mySpotColor;
				spotConfigurationList.Add(spotRing);
			}
			// Fill at index 7 takes precedence over dashed at index 1, which takes precedence over
			// bold at index 2; the fill branch sets no stroke width here.
			if (curveStyle.Length > 7 && curveStyle[7] == 1) {
				spotEllipse.IsFill = true;
			} else if (curveStyle.Length > 1 && curveStyle[1] == 1) {
				spotEllipse.IsDashed = true;
				spotEllipse.DashLength = this.hashSpacing;
				spotEllipse.StrokeWidth = this.lineWidth;
			} else if (curveStyle.Length > 2 && curveStyle[2] == 1) {
				spotEllipse.StrokeWidth = this.boldWidth;
			} else {
				spotEllipse.StrokeWidth = this.lineWidth;
			}
			spotConfigurationList.Add(spotEllipse);
			return spotConfigurationList;
		}

		/// <summary>
		/// Builds a spot as oval splines clamped by the per-spot limits Process stored, returning
		/// the optional ring first and the spot last.
		/// </summary>
		public List<SplineConfiguration> GetSpotConfigurationTransformed(Point centerSpot, int curveType) {
			CDXMLEnvironment env = this.Environment as CDXMLEnvironment;
			List<SplineConfiguration> spotConfigurationList = new List<SplineConfiguration>();
			SplineConfiguration spotOvalSpline = null;
			SplineConfiguration spotRing = null;
			// A negative tail moves the centre by half its size in +Y, so tail -6 raises Y by 3;
			// Point is a reference type, so the caller's point changes too.
			if (this.mySpotTail < 0) {
				centerSpot.Y = centerSpot.Y - this.mySpotTail / 2;
			}
			// Width is capped so a bold outline still fits within the limit; height likewise, but
			// never below one line width, which keeps the oval's width-over-height ratio finite
			// while lineWidth is positive. Example: height 50, max height 40 and boldWidth 2 give
			// 36.
			double actualWidth = Math.Min(this.mySpotWidth, this.myMaxWidth - 2 * this.boldWidth);
			double actualHeight = Math.Max(Math.Min(this.mySpotHeight, this.myMaxHeight - 2 * this.boldWidth), this.lineWidth);
			double actualTail = Math.Min(this.mySpotTail, this.myMaxTail);
			Point spotTopCenter = new Point(centerSpot.X, centerSpot.Y + actualHeight / 2);
			//the spot itself
			spotOvalSpline = this.GetOvalSplineConfiguration(centerSpot, spotTopCenter, actualHeight, actualWidth, actualTail,false);
			spotOvalSpline.Color = this.mySpotColor;
			spotOvalSpline.StrokeWidth = this.lineWidth;
			bool fillLine = false;
			int[] curveStyle = GetCurveStyle(curveType);
			if (curveStyle.Length > 9 && curveStyle[9] == 1) {
				// boldWidth / lineWidth × lineWidth is boldWidth again, so the ring is the spot
				// grown by 2 × boldWidth each way, capped at the uncut limits; it keeps the spot's
				// tail and passes isDoubled true.
				double numRectWidths = this.boldWidth / this.lineWidth;
				actualWidth = Math.Min(this.mySpotWidth + 2 * numRectWidths * lineWidth, myMaxWidth);
				actualHeight = Math.Min(this.mySpotHeight + 2 * numRectWidths * lineWidth, myMaxHeight);
				spotTopCenter = new Point(centerSpot.X, centerSpot.Y + actualHeight / 2);
				spotRing = this.GetOvalSplineConfiguration(centerSpot, spotTopCenter, actualHeight, actualWidth, actualTail,true);
				spotRing.StrokeWidth = this.lineWidth;
				spotRing.Color = this.mySpotColor;
				spotConfigurationList.Add(spotRing);
			}
			// Same precedence as the ellipse version, but the stroke was already set to lineWidth
			// above, so a filled spline still has one.
			if (curveStyle.Length > 7 && curveStyle[7] == 1) {
				spotOvalSpline.IsFill = true;
			} else if (curveStyle.Length > 1 && curveStyle[1] == 1) {
				spotOvalSpline.IsDashed = true;
				spotOvalSpline.DashLength = this.hashSpacing;
				spotOvalSpline.StrokeWidth = this.lineWidth;
			} else if (curveStyle.Length > 2 && curveStyle[2] == 1) {
				spotOvalSpline.StrokeWidth = this.boldWidth;
			} else {
				spotOvalSpline.StrokeWidth = this.lineWidth;
			}
			spotConfigurationList.Add(spotOvalSpline);
			return spotConfigurationList;
		}

		/// <summary>
		/// Gets base oval points for the width-to-height ratio, rotates each about the spot centre
		/// by the plate tilt, repeats the first three at the end, shifts points for the tail, then
		/// joins them into Bezier curves.
		/// </summary>
		public SplineConfiguration GetOvalSplineConfiguration(Point centerSpot, Point top, double actualHeight, double actualWidth, double actualTail,bool isDoubled) {
			SplineConfiguration spotOvalSplineL = null;
			List<Point> listMyPoints = this.CalculateTransformedOvalPoints(centerSpot, top, actualWidth / actualHeight);
			foreach (Point tmpPoint in listMyPoints) {
				// Translate to the centre, rotate, translate back; entries 4 and 5 fill the dx and
				// dy slots of the System.Drawing matrix, so negating them reverses only the
				// translation and leaves the rotation part unchanged.
				Matrix2D matrixPoint = new Matrix2D();
				matrixPoint.Translate(centerSpot.X, centerSpot.Y);
				matrixPoint.Rotate(this.myTlcPlateAngle);
				matrixPoint.Translate(-centerSpot.X, -centerSpot.Y);
				float[] matrixValues = new float[6];
				matrixValues = matrixPoint.MatrixValues;
				matrixValues[4] *= -1;
				matrixValues[5] *= -1;
				System.Drawing.Drawing2D.Matrix finalMatrix2D = new System.Drawing.Drawing2D.Matrix(matrixValues[0], matrixValues[1],
																			   matrixValues[2], matrixValues[3],
																			   matrixValues[4], matrixValues[5]);
				matrixPoint = new Matrix2D(finalMatrix2D);
				Point tmpTransform = matrixPoint.Transform(tmpPoint);
				// Writing X and Y into tmpPoint updates the object the list holds, since Point is
				// a reference type.
				tmpPoint.X = tmpTransform.X;
				tmpPoint.Y = tmpTransform.Y;
			}
			// Points 0, 1 and 2 are appended again in that order; listMyPoints[2] is still the
			// original third point because appends go to the end.
			Point tmpRightPoint = listMyPoints[1];
			Point tmpLeftPoint = listMyPoints[0];
			listMyPoints.Add(tmpLeftPoint);
			listMyPoints.Add(tmpRightPoint);
			listMyPoints.Add(listMyPoints[2]);
			// With a nonzero tail, entries 3 to 5 are replaced in place by copies shifted by
			// actualTail at right angles to the plate tilt, keeping list order for the Bezier
			// build.
			if (this.mySpotTail != 0) {
				for (int i = 3; i <= 5; i++) {
					Point shiftedPoint = GeometricOperations.Offset(listMyPoints[i], this.myTlcPlateAngle + Math.PI / 2, actualTail);
					listMyPoints.RemoveAt(i);
					listMyPoints.Insert(i, shiftedPoint);
				}
				// Only the spot, not the ring, is reshaped when the tail reaches past half the
				// spot height. Example: height 10, tail -8 gives 1 − (8 − 5) / 5 = 0.4, so entry 2
				// is rebuilt 0.4 of its distance from entry 1 along the tail direction, and entry
				// 6 likewise from entry 7; the zero-height check prevents dividing by zero.
				if (!isDoubled) {
					if (this.mySpotTail < -this.mySpotHeight / 2 && (mySpotHeight != 0)) {
						double tailProportional = 1 - ((-this.mySpotTail - this.mySpotHeight / 2) / (this.mySpotHeight / 2));
						double distance = GeometricOperations.Distance(listMyPoints[2], listMyPoints[1]);
						distance = distance * tailProportional;
						Point shiftedPoint = GeometricOperations.Offset(listMyPoints[1], this.myTlcPlateAngle + Math.PI / 2, distance);
						listMyPoints.RemoveAt(2);
						listMyPoints.Insert(2, shiftedPoint);
						shiftedPoint = GeometricOperations.Offset(listMyPoints[7], this.myTlcPlateAngle + Math.PI / 2, distance);
						listMyPoints.RemoveAt(6);
						listMyPoints.Insert(6, shiftedPoint);
					}
				}
			}
			spotOvalSplineL = this.BuildSplineBeziers(listMyPoints);
			return spotOvalSplineL;
		}
	}
}
