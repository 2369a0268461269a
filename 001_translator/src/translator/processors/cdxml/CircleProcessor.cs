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
    /// Creates a CompositeShapeConfiguration object for the passed in IParsedObject object.
    /// </summary>
    public class CircleProcessor<E> : CommonCircleProcessor<E> where E : Environment
	{
    	/// <summary>
    	/// Indexes into the two points parsed from BoundingBox; the box is read as top-left first,
    	/// bottom-right second.
    	/// </summary>
    	private const int TOP_LEFT_CORNER = 0;
    	private const int BOTTOM_RIGHT_CORNER = 1;
    	/// <summary>
    	/// Fixed outline width for the filled shadow spline, independent of the oval's own line
    	/// width.
    	/// </summary>
    	private static readonly double SHADOW_STROKE_WIDTH = 0.07;
		
		public CircleProcessor()
		{
		}
		
		/// <summary>
		/// Builds the oval as a composite whose order is the paint order: faded fill first, then
		/// shadow, then the oval itself on top.
		/// </summary>
		protected override void Process()
		{
			CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
			IShapeBuilderConfiguration resultConfiguration = null;
			 
			CircleConfiguration innerOval = null;
			List<IShapeBuilderConfiguration> ovals = new List<IShapeBuilderConfiguration>();
			
			// Calculate the minor axis radius point if we are not given it
			if(minorAxisEnd == null && BoundingBox != null) {
				minorAxisEnd = CalculateMinorAxisEnd();
			}

			// Figure out the major and minor axis, major axis radius and 
			//    minor axis radius
			double majorAxis = GeometricOperations.Distance(majorAxisEnd, Center);
			double minorAxis = GeometricOperations.Distance(minorAxisEnd, Center);
			double innerMajorAxis;
			double innerMinorAxis;
			// A solid stroke is centred on the path, so half the width is taken off each radius to
			// keep the outer edge on the given axis ends; a dashed outline keeps the full radius.
			if(!Dashed) {
				innerMajorAxis = majorAxis - Width/2;
				innerMinorAxis = minorAxis - Width/2;
			} else {
				innerMajorAxis = majorAxis;
				innerMinorAxis = minorAxis;
			}
			double majorAxisDiameter = majorAxis * 2;
			double minorAxisDiameter = minorAxis * 2;
			// Example: a major axis of 10 and width 2 give an inner radius of 9 and an inner
			// diameter of 18.
			double innerMajorAxisDiameter = innerMajorAxis * 2;
			double innerMinorAxisDiameter = innerMinorAxis * 2;
			
			double majorAxisAngle = GeometricOperations.Angle(majorAxisEnd.X, majorAxisEnd.Y, Center.X, Center.Y);
			double minorAxisAngle = GeometricOperations.Angle(minorAxisEnd.X, minorAxisEnd.Y, Center.X, Center.Y);

			if(Faded) {
				// The faded fill uses the inner major radius only, so it is drawn as a circle even
				// when the minor axis differs.
				CircleConfiguration faded = 
					new CircleConfiguration(Center, innerMajorAxis);
				faded.FillColor = FadedColor;
				faded.IsFill = true;
				ovals.Add(faded);
			}
			if(Shadowed) {
				// Diagonal length of a ShadowSize by ShadowSize step, scaled by line width;
				// ShadowSize 2 and LineWidth 1 give about 2.83.
				double shadowOffset = Math.Sqrt(
					Math.Pow(ShadowSize,2) + 
					Math.Pow(ShadowSize,2)) *
					LineWidth;
				
				// Calculate the center of the region
				Point center = GeometricOperations.Offset(Center, Math.PI, innerMajorAxisDiameter / 2);
				// Moves from the center by half the inner diameters to the box corner, then a
				// further three quarters of a width away from Center.
				center = GeometricOperations.Offset(center, Math.PI/2, -innerMinorAxisDiameter / 2);
				center = GeometricOperations.Offset(center, GeometricOperations.Angle(this.Center, center), Width * 3 / 4);
				
				// Default angle is the middle
				double angle = minorAxisAngle + ((majorAxisAngle-minorAxisAngle) / 2);
				
				// Check to see if the angle should be 180 degrees off the calculate angle
				Point middle = GeometricOperations.Offset(Center, angle, GeometricOperations.Distance(Center, majorAxisEnd) / 2);
				// The half-angle between the axes can point into the opposite quadrant, so it is
				// checked against the triangle spanned by the two axis ends.
				bool middleAngle = GeometricOperations.IsInsideTriangle(minorAxisEnd, Center, majorAxisEnd, middle);
				
				// If its outside the triangle the angle to the center of the shadow
				//     should be flipped by 180 degrees
				if(!middleAngle) {
					angle += Math.PI;
				}
				// Check to see if it is clockwise or counter-clockwise
				if(Math.Sin(majorAxisAngle - minorAxisAngle) > 0) {
					angle += Math.PI/2;
				}

				// Offset center by the shadow and width size from the center
				Point shadowCenter = GeometricOperations.Offset(center, angle, shadowOffset - Width * 3 / 2);
				
				// Convert the two shadow ovals to regions to xor them to create one region
				Region regionOuter = ConvertOvalToRegion(shadowCenter.X, shadowCenter.Y, majorAxisDiameter, minorAxisDiameter);
				Region regionInner = ConvertOvalToRegion(center.X, center.Y, majorAxisDiameter, minorAxisDiameter);
				// Removing the unshifted oval from the shifted one leaves only the crescent that
				// shows behind the oval.
				regionOuter.Exclude(regionInner);
				
				// Turn the resulting region shadow into the Spline Configuration
				//   and set the drawing configurations for the spline
				SplineConfiguration shadow = new SplineConfiguration(
					environment.CreateConfigurationFromRegionObtainingCubicCurves(
						regionOuter));
				
				// The shadow ratio comes from the shared environment instance rather than the
				// local environment.
				shadow.Color = 
					translator.graphics.Color.FadeRGB(Color, translator.cdxml.CDXMLEnvironment.Instance.ShadowRatio);
				shadow.IsFill = true;
				shadow.StrokeWidth = SHADOW_STROKE_WIDTH;
				
				// Add the result to the shadows to return
				ovals.Add(shadow);
				
			}
			
			innerOval = new CircleConfiguration(Center, innerMajorAxis);

			innerOval.Id = Element.Id;
			innerOval.Color = Color;
			innerOval.StrokeWidth = Width;
			
			innerOval.IsFill = Filled;
            innerOval.IsDashed = Dashed;
			innerOval.IsShaded = Shaded;
			if(Shaded) {
				innerOval.ConfigurationGradient = 
					RadialGradient.GetOvalGradient(this.Element.Id, this.Color);
			}
			innerOval.IsShaded = Shaded;
            // DashLength is set even when the oval is not dashed; it only matters when IsDashed is
            // true.
            innerOval.DashLength = hashSpacing;

            //solve whitebox problem in css,
            if (this.orbitalType != null)
            {
                // Orbital ovals with no fill of their own are filled with the background color so
                // that shapes underneath do not show through.
                if (!Filled && !Shaded && !Faded)
                {
                    innerOval.IsFill = true;
                    innerOval.FillColor =
                        CDXMLProcessor<E>.ConvertColor(environment.BackgroundColor);
                }
            }

			ovals.Add(innerOval);
			
			resultConfiguration = new CompositeShapeConfiguration("Oval", ovals);
			resultConfiguration.ZOrder = ZOrder;
			
			ResultingConfiguration = resultConfiguration;
		}
		
		
		/// <summary>
		/// Derives a minor axis end by turning the corner-to-corner vector a quarter turn and
		/// placing it at the bottom-right corner.
		/// </summary>
		protected Point CalculateMinorAxisEnd()
		{
			Point result;
				
			List<Point> bounds = CDXMLProcessor<E>.ParsePoints(BoundingBox, Element);
			
			Point topLeft = bounds[TOP_LEFT_CORNER];
			Point bottomRight = bounds[BOTTOM_RIGHT_CORNER];

			// Example: top-left (0,0) and bottom-right (4,2) give v1 (-4,-2), turned to (2,-4), so
			// the result is (6,-2).
			Point v1 = topLeft.Substract(bottomRight);
			
			// Rotates by 90 degrees to get Minor Axis point
			Vector perpendicularVector = 
				new Vector(-v1.Y, v1.X); 
					
			result = new Point(perpendicularVector.X, perpendicularVector.Y);
			result = result.Add(bottomRight);
			
			return result;
		}
	}

}
