namespace translator.processors.cdxml
{
	using System;
	using System.Collections.Generic;
	using translator.cdxml;
	using graphics;
	using graphics.gradients;
	using graphics.shapes.builders;
	using graphics.shapes.builders.configurations;
	using utils;

	/// <summary>
	/// Builds an oval outline, grown by half the stroke width when not dashed, plus an optional
	/// drop shadow drawn beneath it.
	/// </summary>
	public class OvalProcessor<E> : CommonCircleProcessor<E> where E : translator.Environment
	{
		
		private const int TOP_LEFT_CORNER = 0;
		private const int BOTTOM_RIGHT_CORNER = 1;
		
		protected Point shadowMajorAxisEnd;
		protected Point shadowMinorAxisEnd;
		protected Matrix3D shadowMatrix;
		protected Point shadowCenter;
		
		/// <summary>
		/// Clears the shadow geometry and both cached matrices so the next element rebuilds them
		/// from its own axes.
		/// </summary>
		override protected void Cleanup()
		{
			shadowCenter = null;
			shadowMajorAxisEnd = null;
			shadowMinorAxisEnd = null;
			shadowMatrix = null;
			matrix = null;
			inverseMatrix = null;
			base.Cleanup();
		}
		
		override protected void Process()
		{
			CDXMLEnvironment environment = (CDXMLEnvironment)(object) Environment;
			IShapeBuilderConfiguration resConfiguration = null;
			List<IShapeBuilderConfiguration> finalConfigurations = new List<IShapeBuilderConfiguration>();
			
			ParsedElement element = Element;
			
			// Copies are taken before the axis ends are pushed outward, so the shadow is built
			// from the unexpanded geometry.
			shadowMajorAxisEnd = new Point(MajorAxisEnd);
			shadowMinorAxisEnd = new Point(MinorAxisEnd);
			shadowCenter = new Point(center);
			
			double angleMajorAxisOffset = GeometricOperations.Angle(this.majorAxisEnd.X, this.majorAxisEnd.Y, center.X, center.Y);
			double angleMinorAxisOffset = GeometricOperations.Angle(this.minorAxisEnd.X, this.minorAxisEnd.Y, center.X, center.Y);
			// Moving each axis end outward by half the stroke width makes the stroke's outer edge
			// match the stored axes; a 2-unit line moves each end by 1.
			if (!Dashed)
			{
				this.majorAxisEnd = GeometricOperations.Offset(this.majorAxisEnd, angleMajorAxisOffset, lineWidth / 2);
				this.minorAxisEnd = GeometricOperations.Offset(this.minorAxisEnd, angleMinorAxisOffset, lineWidth / 2);
			}
			
			// The oval points are computed in the transformed frame and then mapped back through
			// the inverse matrix.
			Point transformedCenter = GetMatrix().Transform(center);
			Point transformedMajorAxis = GetMatrix().Transform(this.majorAxisEnd);
			
			List<Point> transformedOvalPoints = CalculateTransformedOvalPoints(transformedCenter, transformedMajorAxis, 1);
			
			
			foreach (Point p in transformedOvalPoints)
			{
				Point transformedPoint = GetInverseMatrix().Transform(p);
				p.X = transformedPoint.X;
				p.Y = transformedPoint.Y;
			}
			
			// The first two points and the third are appended again so the closed spline wraps
			// past its start and joins smoothly.
			Point tempPoint = transformedOvalPoints[TOP_LEFT_CORNER];
			Point tempPoint2 = transformedOvalPoints[BOTTOM_RIGHT_CORNER];
			transformedOvalPoints.Add(tempPoint);
			transformedOvalPoints.Add(tempPoint2);
			transformedOvalPoints.Add(transformedOvalPoints[2]);
			
			SplineConfiguration ovalSplineConfiguration = BuildSplineBeziers(transformedOvalPoints);
			
			ovalSplineConfiguration.Id = element.Id;
			ovalSplineConfiguration.Color = Color;
			ovalSplineConfiguration.StrokeWidth = Width;
			ovalSplineConfiguration.IsFill = Filled;
			ovalSplineConfiguration.IsDashed = Dashed;
			ovalSplineConfiguration.DashLength = hashSpacing;
			ovalSplineConfiguration.IsClosed = true;
			
			bool isOrbital = orbitalType != null;
			// An orbital that is neither filled nor shaded is still filled, with the faded colour
			// or the background, so it hides what lies behind it.
			if (isOrbital && !Filled && !Shaded)
			{
				ovalSplineConfiguration.IsFill = true;
				if (faded)
				{
					ovalSplineConfiguration.FillColor = fadedColor;
				}
				else
				{
					ovalSplineConfiguration.FillColor = backgroundColor;
				}
			}
			
			// Orbitals are excluded because their faded fill is already chosen in the branch
			// above.
			if (Faded && !isOrbital)
			{
				ovalSplineConfiguration.IsFill = true;
				ovalSplineConfiguration.FillColor = fadedColor;
			}
			
			if (shaded)
			{
				ovalSplineConfiguration.IsShaded = shaded;
				ovalSplineConfiguration.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
			}
			
			// The shadow is added to the list first, so it is drawn beneath the oval.
			if (Shadowed)
			{
				System.Drawing.Region ellipseArea = ConvertSplineToRegion(transformedOvalPoints);
				finalConfigurations.Add(CreateShadow(ellipseArea));
			}
			
			finalConfigurations.Add(ovalSplineConfiguration);
			
			resConfiguration = new CompositeShapeConfiguration("Oval", finalConfigurations);
			((CompositeShapeConfiguration)resConfiguration).ZOrder = ZOrder;
			
			ResultingConfiguration = resConfiguration;
			
		}
		
		/// <summary>
		/// Creates a shadow type configuration for this oval.
		/// This method first creates an imaginary oval surrounding the original oval 
		/// using the same major and minor axes of the original oval, and plus a certain displacement.
		/// This displacement is calculated creating points at distance origCenter*ShadowSize in the smallest angle
		/// between major axis end and minor axis end. If one of these points is inside the triangle formed
		/// by minor axis end, original center and major axis end, then the displacement is added to the
		/// original center. If not, then the displacement is substracted from the original center.
		/// Once calculated the imaginary oval, it is constructed a shadow type geometric shape in the region
		/// of the imaginary oval but excluding the region of the original oval.
		/// </summary>
		/// <param name="ellipseArea">Original ellipse region.</param>
		/// <returns>A shadow type geometric shape configuration.</returns>
		private IShapeBuilderConfiguration CreateShadow(System.Drawing.Region ellipseArea)
		{
			// Angles come from the unexpanded copies, not from the axis ends widened by the
			// stroke.
			double angleMajorAxisOffset = GeometricOperations.Angle(shadowMajorAxisEnd.X, shadowMajorAxisEnd.Y, shadowCenter.X, shadowCenter.Y);
			double angleMinorAxisOffset = GeometricOperations.Angle(shadowMinorAxisEnd.X, shadowMinorAxisEnd.Y, shadowCenter.X, shadowCenter.Y);
			// This is the diagonal of a ShadowSize square, scaled by the line width; ShadowSize 2
			// and LineWidth 1 give about 2.83.
			double shadowSizeDistance = Math.Sqrt(Math.Pow(ShadowSize, 2) + Math.Pow(ShadowSize, 2)) * LineWidth;
			double angle = angleMinorAxisOffset + (angleMajorAxisOffset - angleMinorAxisOffset) / 2;
			// A short probe along the bisecting angle decides the sign: if it falls inside the
			// triangle of the axis ends and center, the offset goes along the angle, otherwise
			// against it.
			Point offset = GeometricOperations.Offset(shadowCenter, angle, 0.001);
			bool isInsideTriangle = GeometricOperations.IsInsideTriangle(shadowMinorAxisEnd, shadowCenter, shadowMajorAxisEnd, offset);
			if (isInsideTriangle)
			{
				offset = GeometricOperations.Offset(shadowCenter, angle, shadowSizeDistance);
			}
			else
			{
				offset = GeometricOperations.Offset(shadowCenter, angle, -shadowSizeDistance);
			}
			
			double offsetX = offset.X - shadowCenter.X;
			double offsetY = offset.Y - shadowCenter.Y;
			
			Point transformedCenter = GetShadowMatrix().Transform(center);
			Point transformedMajorAxis = GetShadowMatrix().Transform(shadowMajorAxisEnd);
			
			List<Point> transformedOvalPoints = CalculateTransformedOvalPoints(transformedCenter, transformedMajorAxis, 1);
			
			
			foreach (Point p in transformedOvalPoints)
			{
				Point transformedPoint = GetInverseMatrix().Transform(p);
				p.X = transformedPoint.X;
				p.Y = transformedPoint.Y;
			}
			
			Point tempPoint = transformedOvalPoints[TOP_LEFT_CORNER];
			Point tempPoint2 = transformedOvalPoints[BOTTOM_RIGHT_CORNER];
			transformedOvalPoints.Add(tempPoint);
			transformedOvalPoints.Add(tempPoint2);
			transformedOvalPoints.Add(transformedOvalPoints[2]);
			
			// The shadow oval is shifted by the offset and the original oval is cut out of it,
			// leaving only the visible crescent.
			System.Drawing.Region puffedEllipseArea = ConvertSplineToRegion(transformedOvalPoints);
			puffedEllipseArea.Translate((float)offsetX, (float)offsetY);
			puffedEllipseArea.Exclude(ellipseArea);
			
			SplineConfiguration shadowSplineConfiguration = new SplineConfiguration(((CDXMLEnvironment)(object)Environment).CreateConfigurationFromRegionObtainingCubicCurves(puffedEllipseArea));
			// The shadow is the stroke colour faded by 25.
			shadowSplineConfiguration.FillColor = Color.FadeRGB(Color, 25);
			shadowSplineConfiguration.IsFill = true;
			shadowSplineConfiguration.IsClosed = true;
			
			return shadowSplineConfiguration;
		}
		
		/// <summary>
		/// The shadow matrix is built once from the unexpanded axes and cached until Cleanup.
		/// </summary>
		protected Matrix3D GetShadowMatrix()
		{
			if (shadowMatrix == null)
			{
				shadowMatrix = GetMatrix(shadowMinorAxisEnd, shadowMajorAxisEnd, shadowCenter);
			}
			return shadowMatrix;
		}
		
	}
}
