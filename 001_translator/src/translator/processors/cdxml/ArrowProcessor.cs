using System;
using System.Collections.Generic;
using translator;
using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using translator.graphics.shapes.builders;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Turns one arrow element into a composite of the shaft from the base processor plus heads,
	/// no-go marks and a dipole crossbar.
	/// </summary>
	public class ArrowProcessor<E> : ArcProcessor<E> where E : Environment
	{
		protected override string TypeString {
			get { return lineType == null ? "" : lineType; }
		}
		private bool rightSide = false;
		private bool leftSide = false;
		private double halfArrowDirection = 0;
		private const double MIN_ARROW_SIZE = 0.4d;

		// all arrows are triangular shaped, so this constant tells the number of points that define
		// such shape
		private const int ARROWHEAD_NUMBER_OF_POINTS = 3;
		
		// used to mark the point of origin of an arrow head
		private const int ARROW_TOP_POINT = 0;
		
		// used to mark the point after which the arrow head isn't drawn
		private const int ARROW_BASE_POINT = 1;
		private const int ARROW_END_POINT = 2;

        public ArrowProcessor()
		{
		}
		
		/// <summary>
		/// Per-arrow side and direction state is reset, so a previous arrow's half-head settings
		/// never reach the next one.
		/// </summary>
		protected override void Cleanup()
		{
			rightSide = false;
			leftSide = false;
			halfArrowDirection = 0;
			base.Cleanup();
		}

		protected override void Process ()
		{
			CDXMLEnvironment env = (CDXMLEnvironment)(object) myEnvironment;
			CompositeShapeConfiguration configuration = null;
			base.Process();
			IShapeBuilderConfiguration baseConfiguration = myResultingConfiguration;
			
			List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();
			configurations.Add(baseConfiguration);
			ParsedElement el = (ParsedElement) this.Element;
			
			/*
			 * Arrows are definitely the most complex molecule's component to calculate.
			 * This is because arrows support many features and variants.
			 */
			var centerSize = arrowCenterSize * LineWidth;
			// A minimum width of 0.4 keeps heads visible when the file gives a tiny or zero width.
			arrowHeadWidth = Math.Max(arrowHeadWidth, MIN_ARROW_SIZE);
			
			var arrowHeadLength = Math.Abs(arrowHeadSize) * LineWidth;
			
			// the arrow head's wid depends on its length, it's just a ratio
			double arrowsHeadRatio = 0;
			
			// A zero head size would divide by zero, so the ratio stays 0 and the heads get no
			// width from it.
			if(arrowHeadSize != 0) {
				arrowsHeadRatio = Math.Abs(arrowHeadWidth / arrowHeadSize);
			}
		
			
			var angle = GeometricOperations.Angle(arrowEnd, arrowStart);
			
			/*
			 * This arrow's start and end have to be translated depending on its angular size
			 * so its base start from this new translated point, we call "head start" and 
			 * "head end" these new points
			 */
			Point headStart = null;
			Point headEnd = null;

			if (angularSize != 0)
			{
				var isAtStart = true;
				headStart = CalculateBasePoint(arrowStart, arrowEnd, arrowCenter, angularSize, arrowCenterSize, isAtStart);

				isAtStart = false;
				if (HeadStartDisplaced == null) {
					
					headEnd = CalculateBasePoint(arrowStart, arrowEnd, arrowCenter, angularSize, arrowCenterSize, isAtStart);
				} else {
					// HeadStartDisplaced and head head end belongs to the same arc
					angularSize /= Math.Abs(arrowEquilibriumRatio);
					if (angularSize < 0) {
						// For equilibrium arcs the sign of the angular size decides which
						// displaced point comes first, so the second head sits on the displaced
						// arc and points the right way round.
						headEnd = CalculateBasePoint(HeadStartDisplaced, HeadEndDisplaced, arrowCenter, angularSize, arrowCenterSize, isAtStart);
					} else {
						headEnd = CalculateBasePoint(HeadEndDisplaced, HeadStartDisplaced, arrowCenter, angularSize, arrowCenterSize, isAtStart);
					}
				}
			}
			else
			{
				var isAtStart = false;
				// For straight arrows the two values are both taken from
				// CalculateProportionalArrowHeadLengthAndWid, with false for the centre size and
				// true for the head length, replacing the line-width products above.
				centerSize = CalculateProportionalArrowHeadLengthAndWid(isAtStart);

				isAtStart = true;
				arrowHeadLength = CalculateProportionalArrowHeadLengthAndWid(isAtStart);
				
				// The head bases sit back from each tip along the shaft, pulled inward by the
				// centre size.
				headStart = GeometricOperations.Offset(arrowStart, angle, -centerSize);
				headEnd = GeometricOperations.Offset(arrowEnd, angle, centerSize);
			}

			// here we add some parts to the arrow, head half part [head and tail could be half arrow heads],
			// a dipole at the tail [in case of  resonant arrow heads]
			// and no go symbols, if they exist, of course.
			
			bool arrowAtStart = false;
			if (el.HasAttribute("ArrowheadHead")) {
				arrowAtStart = true;
				// Heads are added only when the attribute is present; the head at the start uses
				// headStart as its base.
				configurations = GetArrowheadEndOrStartConfiguration(configurations, centerSize, arrowHeadLength, arrowsHeadRatio, headStart, arrowAtStart);
			}
			
			if (el.HasAttribute("ArrowheadTail")) {
				arrowAtStart = false;
				configurations = GetArrowheadEndOrStartConfiguration(configurations, centerSize, arrowHeadLength, arrowsHeadRatio, headEnd, arrowAtStart);
			}
			
			if (el.HasAttribute("NoGo")) {
				configurations.AddRange(GetNoGoParts(el.GetAttribute("NoGo"), arrowHeadWidth));
			}
			
			// The value is checked case-insensitively, so "Yes" and "YES" also draw the dipole
			// crossbar.
			if(el.HasAttribute("Dipole") && el.GetAttribute("Dipole") != null && StringUtils.EqualsIgnoreCase(el.GetAttribute("Dipole"), "yes")) {
				var isArc = el.HasAttribute("AngularSize");
				configurations.AddRange(GetDipoleParts(headStart, isArc));
			}
							
			configuration = new CompositeShapeConfiguration("Arrow", configurations);
			configuration.ZOrder = zOrder;
			
			ResultingConfiguration = configuration;
		}



		/// <summary>
		/// Picks the tip and head type for the start or tail end, and appends that head to the list
		/// it was given.
		/// </summary>
		private List<IShapeBuilderConfiguration> GetArrowheadEndOrStartConfiguration(List<IShapeBuilderConfiguration> arrowParts, double arrowHeadLength, double arrowWid, double headRatio, Point basePoint, bool arrowAtStart) 
		{
			Point topPoint = null;
			string arrowheadType;
			if(arrowAtStart) {
				topPoint = arrowStart;
				arrowheadType = arrowheadHead;
			} else {
				// On an equilibrium arc the tail tip moves to the displaced arc, choosing the end
				// by the sign of the angular size.
				if (HeadEndDisplaced == null) {
					topPoint = arrowEnd;	
				} else {
					if (angularSize < 0) {
						topPoint = HeadEndDisplaced;						
					} else {
						topPoint = HeadStartDisplaced;
					}
				}
				arrowheadType = arrowheadTail;
			}
			arrowParts.Add(GetArrowheadConfiguration(arrowAtStart, topPoint, basePoint, arrowHeadLength, arrowWid, headRatio, arrowheadType));
			return arrowParts;							
		}
		/*
		 * This function creates a a complete arrow head.
		 * 
		 * Parameters:
		 * -basePoint: The start [tail] of the arrow
		 * -topPoint: The end[head] of the arrow
		 * -arrowHeadLength: The arrow head's length
		 * -arrowWid: The arrow head's width
		 * -headRatio: ratio between the arrow head's width and its length
		*/ 
		private ArrowHeadConfiguration GetArrowheadConfiguration(bool arrowAtStart, Point topPoint, Point basePoint, double arrowHeadLength, double arrowWid, double headRatio, string arrowheadType) {
			// These fields are cleared first because MoveHalfArrowheadPerpendicularly sets them
			// and MoveEquilibriumArrowhead reads halfArrowDirection.
			halfArrowDirection = 0;
			rightSide = false;
			leftSide = false;
			ArrowHeadConfiguration arrowHead;
			
				
			var angle = GeometricOperations.Angle(basePoint, topPoint);
			double normalHeadLength = 0;
			double headWidth = 0;
			if (arrowCenterSize > 0) {
				// Head length scales with the base-to-tip distance by size over centre size, e.g.
				// distance 4, size 3, centre 6 gives 2.
				normalHeadLength = GeometricOperations.Distance(basePoint, topPoint) * Math.Abs(arrowHeadSize / arrowCenterSize);			
			}
			Point endPoint = GeometricOperations.Offset(topPoint, angle, -normalHeadLength);
			
			if (arrowWid > 0) {
				// Each side spans half of distance over width, e.g. distance 8, width 2 gives 2.
				headWidth = GeometricOperations.Distance(basePoint, topPoint) / arrowWid / 2;
			}
			var isRetrosynhetic = arrowType != null && arrowType.Equals("RetroSynthetic");
			
			if (!isRetrosynhetic) {
				
				rightSide = false;
				leftSide = false;
				
				// the arrow head's wid is directly proportional to its length
				var arrowSize = new Point(headRatio * (endPoint.Y - topPoint.Y), -headRatio * (endPoint.X - topPoint.X));
				arrowHeadWidth = GeometricOperations.Distance(arrowSize);
	
				if(!arrowheadType.Equals("Full")) {
					Point [] newPoints = MoveHalfArrowheadPerpendicularly(topPoint, basePoint, endPoint, headRatio, arrowheadType, angle, arrowAtStart);
					topPoint = newPoints[ARROW_TOP_POINT];
					basePoint = newPoints[ARROW_BASE_POINT];
					endPoint = newPoints[ARROW_END_POINT];
				}
			} else {
				// RetroSynthetic arrows are halfArrowhead, so their length and width is directly proportional 
				// however, those half arrows point at opposite dirctions altoghether
				arrowHeadWidth = arrowHeadLength;
				if (arrowheadType.Equals("HalfLeft")) {
					leftSide = true;
				}
				else if (arrowheadType.Equals("HalfRight")) {
					rightSide = true;
				}
			}
			
			if (arrowType != null && arrowType.Equals("Equilibrium")) {
				// This must follow the half-head step, since it offsets along the
				// halfArrowDirection that step set.
				Point [] newPoints = MoveEquilibriumArrowhead(arrowAtStart, topPoint, basePoint, endPoint, angle);
				topPoint = newPoints[ARROW_TOP_POINT];
				basePoint = newPoints[ARROW_BASE_POINT];
				endPoint = newPoints[ARROW_END_POINT];
			}

			arrowHead = CreateArrowhead(basePoint, topPoint, endPoint, arrowHeadWidth, angle, headWidth, rightSide, leftSide);
			if(arrowHeadType.Equals("Hollow")) {
				arrowHead.IsFill = true;
				arrowHead.FillColor = backgroundColor;
			}
			arrowHead.Color = color;
			return arrowHead;				
		}
		
		/// <summary>
		/// Shifts a half head sideways by half the line width so its flat edge lines up with the
		/// shaft edge.
		/// </summary>
		private Point [] MoveHalfArrowheadPerpendicularly(Point topPoint, Point basePoint, Point endPoint, double headRatio, string arrowheadType, double angle, bool arrowAtStart)
		{
			Point [] points = new Point[ARROWHEAD_NUMBER_OF_POINTS];
			double halfHallThickness = 0;
			
			// The tail of an equilibrium arc moves by twice the width; hollow and angle heads do
			// not move unless they fall in that case.
			if ((arrowType != null && arrowType.Equals("Equilibrium") && !arrowAtStart && this.angularSize != 0 && arrowEquilibriumRatio != 0)) {
				halfHallThickness = -(this.width * 2);
			} else if (!StringUtils.EqualsIgnoreCase(arrowHeadType, "Hollow") && !StringUtils.EqualsIgnoreCase(arrowHeadType, "Angle")) {
				halfHallThickness = -(this.width / 2);
			}
			if(arrowheadType.Equals("HalfLeft")) {
				leftSide = true;				
				halfArrowDirection = angle - (Math.PI / 2d);
			} else {
				rightSide = true;				
				halfArrowDirection = angle + (Math.PI / 2d);
			}
			points[ARROW_TOP_POINT] = GeometricOperations.Offset(topPoint, halfArrowDirection, halfHallThickness);
			points[ARROW_BASE_POINT] = GeometricOperations.Offset(basePoint, halfArrowDirection, halfHallThickness);
			points[ARROW_END_POINT] = GeometricOperations.Offset(endPoint, halfArrowDirection, halfHallThickness);
			// Half the line width is added to the head width after the shift.
			arrowHeadWidth = arrowHeadWidth + (Width / 2);												
			return points;
		}
		
		/// <summary>
		/// Spaces the two equilibrium heads apart by shaftSpacing.
		/// </summary>
		private Point [] MoveEquilibriumArrowhead(bool arrowAtStart, Point topPoint, Point basePoint, Point endPoint, double angle) {
			Point [] points = new Point[ARROWHEAD_NUMBER_OF_POINTS];
			points[ARROW_TOP_POINT] = GeometricOperations.Offset(topPoint, halfArrowDirection, shaftSpacing);
			points[ARROW_BASE_POINT] = GeometricOperations.Offset(basePoint, halfArrowDirection, shaftSpacing);
			points[ARROW_END_POINT] = GeometricOperations.Offset(endPoint, halfArrowDirection, shaftSpacing);

			int offsetDirection = 1;
			bool needsDisplacement = false;
			// The tail head is displaced backwards when the equilibrium is not at the head, and
			// the start head forwards when it is.
			if (! arrowAtStart && ! equilibriumAtHead)
			{
				offsetDirection *= -1;
				needsDisplacement = true;
			}
			else if (arrowAtStart && equilibriumAtHead) {
				needsDisplacement = true;
			}

			if (needsDisplacement)
			{
				points[ARROW_TOP_POINT] = GeometricOperations.Offset(points[ARROW_TOP_POINT], angle, (offsetDirection * DisplacedOffset));
				points[ARROW_BASE_POINT] = GeometricOperations.Offset(points[ARROW_BASE_POINT], angle, (offsetDirection * DisplacedOffset));
				points[ARROW_END_POINT] = GeometricOperations.Offset(points[ARROW_END_POINT], angle, (offsetDirection * DisplacedOffset));
			}
			return points;
		}

		private ArrowHeadConfiguration CreateArrowhead(Point basePoint, Point topPoint, Point endPoint, double arrowHeadWidth, double angle, double factor, bool rightSide, bool leftSide) {
			ParsedElement el = (ParsedElement) this.Element;

			ArrowHeadConfiguration config = null;
			if (el.HasAttribute("ArrowheadType")) {
				if (el.GetAttribute("ArrowheadType").Equals("Hollow")) {
					config = ArrowHeadConfiguration.GetArrowHeadShape(basePoint, topPoint, endPoint, arrowHeadWidth, 
						angle, factor, rightSide, leftSide);
					config.StrokeWidth = this.Width;
				} else if (el.GetAttribute("ArrowheadType").Equals("Angle")) {
					config = ArrowHeadConfiguration.GetFullArrowHeadAngle(topPoint, endPoint, arrowHeadWidth, angle, rightSide, leftSide);						
					config.StrokeWidth = this.Width;
				} else {
					config = ArrowHeadConfiguration.GetArrowHeadShape(basePoint, topPoint, endPoint, arrowHeadWidth, 
						angle, factor, rightSide, leftSide);
				    config.IsFill = true;
				}
			} else {
				config = ArrowHeadConfiguration.GetArrowHeadShape(basePoint, topPoint, endPoint, arrowHeadWidth, 
					angle, factor, rightSide, leftSide);
			    config.IsFill = true;
			}
			config.LineCap = LineCap.Butt;
			config.LineJoin = LineJoin.Round;
			// The miter limit follows the head's smallest corner angle.
			config.MiterLimit = GetMiterLimit(GetMinorAngle(topPoint, basePoint, endPoint, arrowHeadWidth, angle, factor));
			return config;
		}

		/// <summary>
		/// Returns the smallest interior angle, in radians, of the triangle made by the tip, a side
		/// corner and a point along the shaft.
		/// </summary>
		public double GetMinorAngle(Point startPoint, Point basePoint, Point endPoint, double arrowHeadWidth, double angle, double factor)
		{
			double minAngle;
			var topPoint = angle + (Math.PI / 2);
			var arrowHeadLength = GeometricOperations.Distance(endPoint, startPoint);
			var topPointHead = GeometricOperations.Offset(endPoint, topPoint, arrowHeadWidth);
			var baseHead = GeometricOperations.Offset(basePoint, angle, arrowHeadLength * factor);
			var angle1 = Math.Acos(GeometricOperations.Cosine(startPoint, topPointHead, baseHead));
			var angle2 = Math.Acos(GeometricOperations.Cosine(topPointHead, baseHead, startPoint));
			var angle3 = Math.Acos(GeometricOperations.Cosine(baseHead, startPoint, topPointHead));
			minAngle = Math.Min(angle1, angle2);
			minAngle = Math.Min(minAngle, angle3);
			return minAngle;
		}
		
		private List<IShapeBuilderConfiguration> GetDipoleParts(Point basePoint, bool isArc)
		{
			var shapes = new List<IShapeBuilderConfiguration>();
			Point basePointTmp;
			Vector normal;
			if (((ParsedElement)base.Element).HasAttribute("AngularSize"))
			{
				Matrix2D rotationMatrix = new Matrix2D();
				// shift points to intermediate origin coordinates
				var shiftedO = matrix.Transform(center);
				rotationMatrix.Translate((float) -shiftedO.X, (float) -shiftedO.Y);

				// calculate the delta rotation angle for the dipole
				var dipoleAngleDegDelta = 0d;
				// Arc length here is angularSize × π × radius, so angularSize is taken in units of
				// half turns.
				var sizeOfArcArrow = this.angularSize * Math.PI * GeometricOperations.Distance(center, this.arrowStart);				
				if (sizeOfArcArrow != 0) 
				{
					// The fraction of the arc that the head takes up is removed from the rotation,
					// e.g. 180 × 2 / 60 = 6 leaves a factor of -5.
					dipoleAngleDegDelta = 1d - Math.Abs(180 * this.arrowHeadWidth / sizeOfArcArrow);
				}
				// aply the delta rotation angle
				rotationMatrix.Rotate((float)GeometricOperations.DegreesToRadians(this.angularSize * dipoleAngleDegDelta));

				// restore origin
				rotationMatrix.Translate((float) shiftedO.X, (float) shiftedO.Y);

				// transform arrow start point to molecule's original coordinates
				var arrowStartPoint = matrix.Transform(this.arrowStart);
                
				// now apply our rotation matrix to the start point
				var arrowStartPointRotationDelta = rotationMatrix.Transform(arrowStartPoint);
				arrowStartPoint.X = arrowStartPointRotationDelta.X;
				arrowStartPoint.Y = arrowStartPointRotationDelta.Y;
                
				// transform the start point to intermediate coordinates
				basePointTmp = this.inverseMatrix.Transform(arrowStartPoint);
                
				// calculate new vector for intermediate coordinates
				normal = new Vector(basePointTmp.Substract(this.center));

				// A zero-length normal is left as it is, so the crossbar collapses to a point
				// rather than dividing by zero.
				if (normal.GetLength() > 0)
				{
					// scalate the normal vector to be same in length as arrowHeadWidth
					var scaleRatio = this.arrowHeadWidth / normal.GetLength();
					normal = normal.ByScalar(scaleRatio);
				}

			} else {
				var arrowHeadWidth = Math.Abs(this.arrowHeadWidth);			
				basePointTmp = new Point(basePoint);
				// On straight arrows the crossbar is centred at a point set the head width away
				// from the arrow end.
				basePointTmp = CDXMLEnvironment.FixedScale2D(basePointTmp, arrowEnd, arrowHeadWidth);

				normal = new Vector(basePointTmp.Substract(this.arrowEnd));
				if (normal.GetLength() > 0)
				{
					double scaleRatio = this.arrowHeadWidth / normal.GetLength();
					normal.ByScalar(scaleRatio);
				}
				// The scaled vector is turned a quarter turn so the crossbar runs across the
				// shaft.
				normal = normal.GetNormal();
			}

			// Offsetting both ways from the base point centres the crossbar on the shaft.
			var startDipoleBaseStart = basePointTmp.Offset(normal);
			var startDipoleBaseEnd = basePointTmp.Offset(normal.ByScalar(-1));

			var segment = new SegmentConfiguration(startDipoleBaseStart, startDipoleBaseEnd) { StrokeWidth = Width, Color = color };
			shapes.Add(segment);

			return shapes;
		}
	}
}
