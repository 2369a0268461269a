/*
 * Draws a bond shown as "Dash" as filled shapes. These are a solid end piece at each atom, a run
 * of dash segments between them, and for order "2" or "1.5" the extra line from DoubleBondProcess.
 * The join points come from InitializeBondJoinPoints, which recalculates them after the base
 * setup. Parts crossed by other bonds are cut out through a region, and the result is one filled
 * composite in the element Color. Nothing is produced unless both B and Display are present.
 */
using System;
using System.Collections.Generic;
using translator.cdxml;
using translator;
using translator.utils;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{

	/// <summary>
	/// Processor for "B" element with "Display" attribute defined as "Dash".
	/// </summary>
	public class DashBondProcessor<E> : BondProcessor<E> where E : translator.Environment
	{
		private const string BEGIN_BOND_LINE = "Begin Bond Line";
		private const string END_BOND_LINE = "End Bond Line";
		
		public DashBondProcessor()
		{
		}
		
		//Initializes BondJoinPoint variables.
		protected override void InitializeBondJoinPoints() {
			base.InitializeBondJoinPoints();
			
			// Runs after the base setup, so the recalculation works on the join points that the
			// base has just set.
			RecalculateBondJoinPoints();
		}

		protected override void Process()
		{
			IShapeBuilderConfiguration resultConfiguration;
			
			ParsedElement element = base.Element;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;

            if (element.HasAttribute("B") && element.HasAttribute("Display"))
            {
                InitializeBondJoinPoints();

                List<IShapeBuilderConfiguration> shapes = new List<IShapeBuilderConfiguration>();

                string display = element.GetAttribute("Display");

				List<ParsedElement> crossBonds;

                // For a Dash display with Display2, doublePosition 2 and order "2" or "1.5", only
                // DoubleBondProcess's shapes are drawn.
                if (display != null && StringUtils.EqualsIgnoreCase(display, "Dash") && element.HasAttribute("Display2") && display != null && StringUtils.EqualsIgnoreCase(display, "Dash") && doublePosition == 2 && (Order.Equals("2") || Order.Equals("1.5"))) 
				{
                    shapes.AddRange(DoubleBondProcess());
                }
				else 
				{
                    double x1 = pointBeginCenter.X;
                    double y1 = pointBeginCenter.Y;
                    double x2 = pointEndCenter.X;
                    double y2 = pointEndCenter.Y;

                    double maximumDistanceEnd = 0, maximumDistanceBegin = 0, tempDist;

                    if (environment.IsEndJoined(element))
                    {
                        // The larger of the left and right join points' distances from the end
                        // centre, projected onto the bond direction. Dashes then start past the
                        // joined corner. The value is 0 when the end is not joined.
                        maximumDistanceEnd = Math.Abs(GeometricOperations.Distance(pointEndCenter, pointEndLeft) * Math.Cos(GeometricOperations.Angle(pointEndCenter, pointEndLeft) - GeometricOperations.Angle(pointEndCenter, pointBeginCenter)));
                        tempDist = Math.Abs(GeometricOperations.Distance(pointEndCenter, pointEndRight) * Math.Cos(GeometricOperations.Angle(pointEndCenter, pointEndRight) - GeometricOperations.Angle(pointEndCenter, pointBeginCenter)));
                        if (tempDist > maximumDistanceEnd)
                            maximumDistanceEnd = tempDist;
                    }

                    if (environment.IsBeginJoined(element))
                    {
                        maximumDistanceBegin = Math.Abs(GeometricOperations.Distance(pointBeginCenter, pointBeginLeft) * Math.Cos(GeometricOperations.Angle(pointBeginCenter, pointBeginLeft) - GeometricOperations.Angle(pointBeginCenter, pointEndCenter)));
                        tempDist = Math.Abs(GeometricOperations.Distance(pointBeginCenter, pointBeginRight) * Math.Cos(GeometricOperations.Angle(pointBeginCenter, pointBeginRight) - GeometricOperations.Angle(pointBeginCenter, pointEndCenter)));
                        if (tempDist > maximumDistanceBegin)
                            maximumDistanceBegin = tempDist;
                    }

                    double distance = GeometricOperations.Distance(x1, y1, x2, y2);

                    Point firstEnd = GeometricOperations.Offset(x1, y1, bondAngle, HashSpacing + maximumDistanceBegin);
                    Point secondEnd = GeometricOperations.Offset(x2, y2, bondAngle, -HashSpacing - maximumDistanceEnd);

                    // Works out to distance − HashSpacing − both clearances. For example, distance
                    // 30, HashSpacing 2.5 and no joins give size 27.5 and baseCount (int)(25 × 0.5
                    // / 2.5) = 5. Then 5.5 × 2.5 = 13.75 ≥ 12.5 raises it to 6.
                    double size = distance - (HashSpacing * 2) + HashSpacing - maximumDistanceEnd - maximumDistanceBegin;
                    int baseCount = (int)((size - HashSpacing) * 0.5 / this.HashSpacing);

                    // With baseCount 0 and a positive size, size/baseCount is infinite, so the
                    // test passes and baseCount becomes 1.
                    if ((size / baseCount) * HashSpacing >= (size - HashSpacing) / 2)
                        baseCount += 1;

                    //first line - from source atom

                    GeometricLine firstLine = new GeometricLine(BEGIN_BOND_LINE, new Point(x1, y1), new Point(firstEnd.X, firstEnd.Y), lineWidth);


                    // Outline of the begin piece: both ends of the lineWidth-wide line at
                    // firstEnd, then the begin join points right, centre and left.
                    List<Point> firstLinePoints = new List<Point>();
                    firstLinePoints.Add(new Point(firstLine.LeftEnd));
                    firstLinePoints.Add(new Point(firstLine.RightEnd));
                    firstLinePoints.Add(pointBeginRight);
                    firstLinePoints.Add(pointBeginCenter);
                    firstLinePoints.Add(pointBeginLeft);
                    shapes.Add(new SplineConfiguration(firstLinePoints, true));
                    GeometricLine secondLine = new GeometricLine(END_BOND_LINE, new Point(secondEnd.X, secondEnd.Y), new Point(x2, y2), lineWidth);

                    List<Point> secondLinePoints = new List<Point>();
                    secondLinePoints.Add(new Point(secondLine.LeftBegin));
                    secondLinePoints.Add(new Point(secondLine.RightBegin));
                    secondLinePoints.Add(pointEndLeft);
                    secondLinePoints.Add(pointEndCenter);
                    secondLinePoints.Add(pointEndRight);

                    // When the dash span is no more than two HashSpacings, neither the end piece
                    // nor the dashes are drawn and only the begin piece remains. For example, size
                    // 4 with HashSpacing 2.5 does not pass.
                    if (size > HashSpacing * 2)
                    {
                        shapes.Add(new SplineConfiguration(secondLinePoints, true));

                        // Dashes start half a HashSpacing back from the end of the begin piece,
                        // along bondAngle.
                        Point middlePoint = GeometricOperations.Offset(firstLine.End.X, firstLine.End.Y, bondAngle, -HashSpacing / 2);

                        List<SplineConfiguration> lineShapes = CalculateDashSegment(middlePoint, bondAngle, size, baseCount);

                        foreach (IShapeBuilderConfiguration shape in lineShapes)
                        {
                            shapes.Add(shape);
                        }
					}
				

                // In this branch, order "2" or "1.5" draws the extra line on top of the dashes.
                if (Order.Equals("2") || Order.Equals("1.5"))
                { 
                    List<IShapeBuilderConfiguration> shapeC = DoubleBondProcess();
                    shapes.AddRange(shapeC);
					}
				}

				// A null result means no bond crosses this one, and the shapes are kept as they
				// are.
				crossBonds = environment.GetCrossBonds(element.Id);
				if (crossBonds != null)
					{
						// All shapes are merged into one region, each crossing bond is cut out in
						// turn, and the list is replaced by the single configuration rebuilt from
						// that region.
						System.Drawing.Region region = CreateBondRegionFromConfigurations(shapes);
						//Remove intersecting parts of current child.						
						foreach (ParsedElement crossBondElement in  crossBonds) {
							region = CrossBondProcess(region, crossBondElement);
						}
						shapes = new List<IShapeBuilderConfiguration>();
						shapes.Add(CreateConfigurationFromRegion(region));
					}


                // The composite is named after the Display value and filled with the element
                // Color.
                resultConfiguration = new CompositeShapeConfiguration(element.GetAttribute("Display"), shapes);
                ((CompositeShapeConfiguration)resultConfiguration).IsFill = true;
                ((CompositeShapeConfiguration)resultConfiguration).Color = Color;

                ((CompositeShapeConfiguration)resultConfiguration).ZOrder = zOrder;
                base.ResultingConfiguration = resultConfiguration;
            }
		}
	
		// Performs final cleanup tasks after translation is complete.
		protected override void Cleanup()
		{
			base.Cleanup();
		}
	}
}
