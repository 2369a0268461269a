using System;
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;
using translator.utils;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.cdxml;
using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Common code shared between RectangleProcessor and Box procssor
    ///    since they are very similar 
    /// </summary>
    public abstract class CommonRectangleProcessor<E> : DrawingElementProcessor<E> where E : Environment
	{
        private List<Point> rectanglePoints = new List<Point>();
        private string rectangleType;

        /// <summary>
        /// Reads RectangleType lazily on first access and caches it.
        /// </summary>
        protected override string TypeString
		{
			get {
				if(rectangleType == null) {
					this.RectangleType = Element.GetAttribute("RectangleType");
				}
				return rectangleType;
			}
		}
		

		public string RectangleType {
			get {
				return rectangleType;
			}
			set {
				rectangleType = value;
			}
		}
		
		public List<Point> RectanglePoints {
			get {
				return rectanglePoints;
			}
			set {
				rectanglePoints = value;
			}
		}

        public CommonRectangleProcessor()
		{
		}


		protected override void Cleanup() {
			rectanglePoints = null;
			rectangleType = null;
			base.Cleanup();
		}
		
		protected override void Configure()
		{
			base.Configure();
			ParsedElement element = this.Element;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;

			// Attributes on the element override environment defaults; malformed numbers make
			// double.Parse throw.
			if(element.HasAttribute("LineWidth")) {
				LineWidth = double.Parse(element.GetAttribute("LineWidth"));
			} else {
				LineWidth = environment.LineWidth;
			}
			if(element.HasAttribute("BoldWidth")) {
				BoldWidth = double.Parse(element.GetAttribute("BoldWidth"));
			} else {
				BoldWidth = environment.BoldWidth;
			}
			if(element.HasAttribute("HashSpacing")) {
				HashSpacing = double.Parse(element.GetAttribute("HashSpacing"));
			} else {
				HashSpacing = environment.HashSpacing;
			}
			// Runs after base.Configure, which is expected to have set Center and both axis ends.
			RectanglePoints = 
				CalculateRectanglePoints(this.Center, minorAxisEnd, majorAxisEnd);
		}
		
		
		/// <summary>
		/// Calculates the rectangle points based off of the minor and major axis
		/// </summary>
		/// <param name="center">The center point of the rectangle, will usually be the handle</param>
		/// <param name="minorAxis">One of the points of the SideLength</param>
		/// <param name="majorAxis">The other point that makes up the side length of the rectangle</param>
		/// <returns>List of points specifying the rectangle</returns>
		protected List<Point> CalculateRectanglePoints(Point center,
                                             Point minorAxis,
                                             Point majorAxis) {
			List<Point> result = new List<Point>();
			
			// Calculate the length from the center of the Rectangle
			//     to the points (d)
			double length = GeometricOperations.Distance(majorAxis, center) * 2;
			double width = GeometricOperations.Distance(minorAxis, center) * 2;
			
			// Calculate the angle from the center point of the rectangle
			//     (the handle) to one of the points of the rectangle length
			//     and the point (major or minor axis) that makes
			//     up the side length of the rectangle
			double centerToMinorAngle = 
				GeometricOperations.Angle(minorAxis.X, minorAxis.Y,
				                          center.X, center.Y);
			double centerToMajorAngle = 
				GeometricOperations.Angle(majorAxis.X, majorAxis.Y,
				                          center.X, center.Y);
			
			// Calculate the half the rectangle length point using the center,
			//     the minor axis and the angle
			Point halfRectangleLengthPoint =
				GeometricOperations.Offset(minorAxis, centerToMajorAngle,
				                           (length/2));

			Point negativeHalfRectangleLengthPoint =
				GeometricOperations.Offset(minorAxis, centerToMajorAngle,
				                           -(length/2));

			// Calculate the half the rectangle width point using the center,
			//     the major axis and the angle
			Point halfRectangleWidthPoint =
				GeometricOperations.Offset(majorAxis, centerToMinorAngle,
				                           width/2);
			
			// Calculate the final expected point using the half rectangle length
			//     point calculated above and the width
			Point finalExpectedPoint =
				GeometricOperations.Offset(halfRectangleLengthPoint,
				                           centerToMinorAngle,
				                           width);
			
			// Add our found points
			result.Add(finalExpectedPoint);
			// Order matters for ConvertRectangleToRegion, which joins the points in list order and
			// closes the figure.
			result.Add(halfRectangleWidthPoint);
			result.Add(negativeHalfRectangleLengthPoint);
			result.Add(halfRectangleLengthPoint);
			
			return result;
		}
		
		/// <summary>
		/// Alters the given points to shift outwards from the center by
		///   the shadow size
		/// </summary>
		/// <param name="points">The rectangle points</param>
		/// <param name="center">The center point</param>
		/// <param name="majorAxisEnd">The Major Axis</param>
		/// <param name="minorAxisEnd">The Minor Axis</param>
		protected List<Point> 
			GetShadowRectangle(List<Point> points, Point center,
			                    Point majorAxisEnd, Point minorAxisEnd) 
		{
			List<Point> result = new List<Point>();
			
			// Calculate the shadow size
			double shadowSize = Math.Sqrt(Math.Pow(ShadowSize,2) + 
					Math.Pow(ShadowSize,2)) *
					LineWidth;
			
			// Calculate the angle from the center to the major axis (very end)
			//    to know what direction to shift
			double angle = GeometricOperations.Angle(center, majorAxisEnd);

			// Take the center and calculate the minor axis, knowing that the
			//     angle and distance is (should be) the same except that
			//     it is on the other end of the angle from the center
			//     to the major axis
			double distance = GeometricOperations.Distance(center, minorAxisEnd);
			Point checkMinorAxis = GeometricOperations.Offset(
					minorAxisEnd, angle, distance);
			
			// Find the direction that we need to shift the
			//     the rectangle by getting the angle from the center point
            //     to our calculated minor axis point (that is 
            //     2*distance away from state region minorAxisEnd)
			double shiftAngle = GeometricOperations.Angle(center, checkMinorAxis);

			// For each point of the rectangle, shift the point
			//     in the shiftAngle direction outwards by the shadow size
			//     amount
			for(int i=0; i < points.Count; i++) {
				result.Add(
					GeometricOperations.Offset(points[i],
					                           shiftAngle,
					                           shadowSize));
			}
			
			return result;
		}
		
		/// <summary>
		/// Converts a rectangle into a region and returns it
		/// </summary>
		/// <param name="points">The rectangle points</param>
		protected Region ConvertRectangleToRegion(List<Point> points)
		{
			Region region = null;
			
			GraphicsPath path = new GraphicsPath();
			PointF first = new PointF((float)points[0].X, (float)points[0].Y);
			bool isFirst = true;
			for(int i=1; i < points.Count; i++) {
				if(isFirst) {
					path.AddLine(first, 
					             new PointF((float)points[i].X, (float)points[i].Y));
					isFirst = false;
				} else {
					path.AddLine( path.GetLastPoint(),
					             new PointF((float)points[i].X, (float)points[i].Y));
				}
			}
			// Closing joins the last point back to the first, so the list gives only the distinct
			// corners.
			path.CloseFigure();
	
			region = new Region(path);

			return region;
		}

    }
}
