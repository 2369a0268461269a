/*
 * Draws a dative bond as a filled arrow. A body runs from the begin join points to a point short
 * of the end centre, and an arrow head ends at the end centre. The join points come from this
 * class's own InitializeBondJoinPoints, which hides the base method, so Process must call it
 * through this class. Crossing bonds are cut out through a region, and Cleanup clears the points
 * and the angle for the next element.
 */
using System;
using System.Collections.Generic;
using translator.cdxml;
using translator.graphics;
using translator;
using translator.utils;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{

	public class DativeBondProcessor<E> : BondProcessor<E> where E : translator.Environment
	{
		private const string ORIGINAL_LINE = "Original Line";
        public const double ARROW_CENTER_SIZE = 8.75;
        public const double ARROW_HEAD_SIZE = 10;
        public const double ARROW_HEAD_WIDTH = 2.5;

        /// <summary>
        /// Begin outline points, moved by the attachment offset when it is set. They are filled
        /// only by InitializeBondJoinPoints.
        /// </summary>
        private Point bondLeftPoint;
		private Point bondCenterPoint;
		private Point bondRightPoint;
		private Point endPoint;

        private double originalAngle;
		
		public DativeBondProcessor()
		{
		}

		// Performs final cleanup tasks after translation is complete.
		protected override void Cleanup()
		{
			this.bondLeftPoint = null;
			this.bondCenterPoint = null;
			this.bondRightPoint = null;
			this.endPoint = null;
            this.originalAngle = 0;
			base.Cleanup();
		}
		
		protected new void InitializeBondJoinPoints() {
			CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;
			base.InitializeBondJoinPoints();			
			// The four points are set only when the environment holds begin join results for this
			// element's Id.
			if (environment.GetBondJoinPointBeginResults(Element.Id) != null) {				
					bondLeftPoint = pointBeginLeft;					
					bondCenterPoint = pointBeginCenter;
					bondRightPoint = pointBeginRight;                    
					// With an offset of 0, the base begin points are used unchanged and
					// originalAngle keeps its previous value.
					if (attachmentPointOffsetBegin != 0) {
                        // The begin points are moved along originalAngle by the attachment offset.
                        // originalAngle is the bond direction from the begin centre to the end centre.
                        originalAngle = GeometricOperations.Angle(pointBeginCenter, pointEndCenter);
                        bondLeftPoint = GeometricOperations.Offset(bondLeftPoint, originalAngle, attachmentPointOffsetBegin);
                        bondCenterPoint = GeometricOperations.Offset(bondCenterPoint, originalAngle, attachmentPointOffsetBegin);
                        bondRightPoint = GeometricOperations.Offset(bondRightPoint, originalAngle, attachmentPointOffsetBegin);
                    }
                    // A new Point is made from the end centre instead of reusing the base object.
                    endPoint = new Point(pointEndCenter.X, pointEndCenter.Y);
			}
		}
		
		// Element processing is implemented here.
		protected override void Process()
		{
			IShapeBuilderConfiguration resultConfiguration = null;
			
			ParsedElement element = base.Element;
			
			if (element.HasAttribute("E") && element.HasAttribute("B") && element.HasAttribute("Display"))
    {
				List<Point> shapePoints = new List<Point>();
				CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;
				
				// Both sizes scale with the environment's line width. For example, a LineWidth of
				// 0.6 gives an arrowWidth of 1.5 and an arrowSize of 5.25.
				double arrowWidth = ARROW_HEAD_WIDTH * environment.LineWidth;
                double arrowSize = ARROW_CENTER_SIZE * environment.LineWidth;
				
				InitializeBondJoinPoints();
				
				double arrowAngle = GeometricOperations.Angle(bondCenterPoint, endPoint);
				// Moving by −arrowSize steps back from endPoint towards the begin, which is where
				// the body stops and the head starts.
				Point arrowCenterPoint = GeometricOperations.Offset(endPoint, arrowAngle, - arrowSize);
				Point arrowHeadCenterPoint = (arrowCenterPoint.Substract(endPoint)).ByScalar(Math.Abs(1.1428571428571428)).Add(endPoint);
				// The body is lineWidth wide where it meets the head, split evenly on each side of
				// the arrow direction.
				Point firstArrowHeadPoint = GeometricOperations.Offset(arrowCenterPoint, arrowAngle + Math.PI / 2, lineWidth / 2);
				Point secondArrowHeadPoint = GeometricOperations.Offset(arrowCenterPoint, arrowAngle + Math.PI / 2, - lineWidth / 2);
				
				// The order traces the body outline: one side at the head, the begin join points
				// left, centre and right, then the other side at the head.
				shapePoints.Add(firstArrowHeadPoint);
				shapePoints.Add(bondLeftPoint);
				shapePoints.Add(bondCenterPoint);
				shapePoints.Add(bondRightPoint);
				shapePoints.Add(secondArrowHeadPoint);
				
				List<IShapeBuilderConfiguration> shapes = new List<IShapeBuilderConfiguration>();
				shapes.Add(ArrowHeadConfiguration.GetArrowHeadShape(arrowCenterPoint, endPoint, arrowHeadCenterPoint, arrowWidth, arrowAngle, 0, false, false));
				shapes.Add(new SplineConfiguration(shapePoints, true));
				resultConfiguration = new CompositeShapeConfiguration("Arrow", shapes);
				
				// When bonds cross this one, the arrow is turned into a region, each crossing bond
				// is cut out, and one configuration is rebuilt from the result.
				List<ParsedElement> crossBonds = environment.GetCrossBonds(base.Element.Id);
				if (crossBonds != null)
				{
					System.Drawing.Region region = CreateBondRegionFromConfigurations(resultConfiguration);
					foreach (ParsedElement crossBondElement in crossBonds) {
						region = CrossBondProcess(region, crossBondElement);
					}
					resultConfiguration = CreateConfigurationFromRegion(region);
				}
				
				((BuilderConfiguration)resultConfiguration).IsFill = true;
				((BuilderConfiguration)resultConfiguration).Color = Color;
				((BuilderConfiguration)resultConfiguration).ZOrder = ZOrder;
				// Filled in the element Color at the element ZOrder.
				base.ResultingConfiguration = resultConfiguration;
			}
		}
	}
}
