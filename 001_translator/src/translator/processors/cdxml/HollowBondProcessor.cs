/*
 * Builds the drawing for a hollow wedge bond as one filled composite shape made from the bond
 * element's attributes. Process first calls InitializeBondJoinPoints, which takes the base class's
 * begin and end points and assigns them to the widest and narrowest ends according to Display. If
 * the two ends are far enough apart, the outline is cut into four closed point lists from the
 * edges of thick helper lines and their intersections. Otherwise a single six-point outline is
 * used. When the environment reports crossing bonds, each part becomes a Region, and
 * CrossBondProcess removes the overlap areas and adds the overlap pieces. Cleanup clears the join
 * points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using translator.cdxml;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
	/// <summary>
	/// This class processes hollow wedge bonds.
	/// </summary>
	public class HollowBondProcessor<E> : BondProcessor<E> where E : translator.Environment
	{
		#region Fields
		// Constants
		private const String LEFT_LINE = "leftLine";
		/// <summary>
		/// Used only as the ids of the four GeometricLine helpers that Process builds.
		/// </summary>
		private const String RIGHT_LINE = "rightLine";
		private const String SHORT_LEFT_LINE = "shortleftLine";
		private const String SHORT_RIGHT_LINE = "shortRightLine";

		/**
		 * If the bond styles is HollowWedgeBegin, the join points of the widest node
		 * are located at the end point. Otherwise the join points of the widest node
		 * are located at the beginning point.
		 * */
		private Point joinPointLeftWidestNode;
		/// <summary>
		/// Set by InitializeBondJoinPoints and read by Process, then reset to null by Cleanup; the
		/// same applies to the other five join point fields.
		/// </summary>
		private Point joinPointCenterWidestNode;
		private Point joinPointRightWidestNOde;
				
		/**
		 * If the bond styles is HollowWedgeBegin, the join points of the narrowest node
		 * are located at the beginning point. Otherwise the join points of the narrowest
		 * node are located at the end point.
		 * */
		private Point joinPointLeftNarrowestNode;
		private Point joinPointCenterNarrowestNode;
		private Point joinPointRightNarrowestNode;
		#endregion

		#region Constructor
		public HollowBondProcessor() : base()
		{
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Nothing is built, and ResultingConfiguration is not assigned, unless the element has all
		/// three of the E, B and Display attributes.
		/// </summary>
		protected override void Process()
		{
			IShapeBuilderConfiguration configuration = null;
			ParsedElement element = Element;
			CDXMLEnvironment environment = Environment as CDXMLEnvironment;

			// Only process hollow wedge style
			if (element.HasAttribute("E") &&
			    element.HasAttribute("B") &&
			    element.HasAttribute("Display"))
			{
				List<IShapeBuilderConfiguration> listConfiguration = new List<IShapeBuilderConfiguration>();
				string display = element.GetAttribute("Display");

				// Initialize join points
				this.InitializeBondJoinPoints();

				// We have two separate narrowest and widest nodes
				double distance = GeometricOperations.Distance(this.joinPointCenterWidestNode, this.joinPointCenterNarrowestNode);
				// For example, with lineWidth 1 the two center points must be at least 2 apart to
				// get the four-part outline; closer ends fall through to the single six-point
				// outline.
				if (distance >= this.lineWidth * 2)
				{
					// Create lines
					GeometricLine line1 = new GeometricLine(HollowBondProcessor<E>.LEFT_LINE,
					                                        new Point(joinPointLeftWidestNode.X, joinPointLeftWidestNode.Y),
					                                        new Point(joinPointRightNarrowestNode.X, joinPointRightNarrowestNode.Y),
					                                        this.lineWidth * 2);
					// line1 runs from the widest left point to the narrowest right point, and
					// line2 from the widest right point to the narrowest left point. Every helper
					// line gets width 2 * lineWidth, so its Left and Right edge points lie offset
					// from its center line.
					GeometricLine line2 = new GeometricLine(HollowBondProcessor<E>.RIGHT_LINE,
					                                        new Point(joinPointRightWidestNOde.X, joinPointRightWidestNOde.Y),
					                                        new Point(joinPointLeftNarrowestNode.X, joinPointLeftNarrowestNode.Y),
					                                        this.lineWidth * 2);
					// line1a and line2a join the widest left and right points to the widest center
					// point, splitting the wide end in two.
					GeometricLine line1a = new GeometricLine(HollowBondProcessor<E>.SHORT_LEFT_LINE,
					                                         new Point(joinPointLeftWidestNode.X, joinPointLeftWidestNode.Y),
					                                         new Point(joinPointCenterWidestNode.X, joinPointCenterWidestNode.Y),
					                                         this.lineWidth * 2);
					GeometricLine line2a = new GeometricLine(HollowBondProcessor<E>.SHORT_RIGHT_LINE,
					                                         new Point(joinPointCenterWidestNode.X, joinPointCenterWidestNode.Y),
					                                         new Point(joinPointRightWidestNOde.X, joinPointRightWidestNOde.Y),
					                                         this.lineWidth * 2);

					// Calculate intersections
					Point insect12 = GeometricOperations.Intersection(line1.RightBegin, line1.RightEnd, line2.LeftBegin, line2.LeftEnd);
					// insect12 meets line1's right edge with line2's left edge, insect131 meets
					// line1's right edge with line1a's left edge, and insect232 meets line2's left
					// edge with line2a's left edge.
					Point insect131 = GeometricOperations.Intersection(line1.RightBegin, line1.RightEnd, line1a.LeftBegin, line1a.LeftEnd);
					Point insect232 = GeometricOperations.Intersection(line2.LeftBegin, line2.LeftEnd, line2a.LeftBegin, line2a.LeftEnd);

					// Create the first path
					List<Point> points = new List<Point>();
					// The first part is traced as line1 end, narrow center, insect12, insect131,
					// line1 begin, so it shares the points insect12 and insect131 with the parts
					// built next to it.
					points.Add(new Point(line1.End.X, line1.End.Y));
					points.Add(new Point(joinPointCenterNarrowestNode.X, joinPointCenterNarrowestNode.Y));
					points.Add(new Point(insect12.X, insect12.Y));
					points.Add(new Point(insect131.X, insect131.Y));
					points.Add(new Point(line1.Begin.X, line1.Begin.Y));

					SplineConfiguration p1 = new SplineConfiguration(points, true);

					// Create the second path
					points = new List<Point>();
					// Mirrors the first part on line2, sharing the narrow center and insect12 with
					// it.
					points.Add(new Point(line2.End.X, line2.End.Y));
					points.Add(new Point(joinPointCenterNarrowestNode.X, joinPointCenterNarrowestNode.Y));
					points.Add(new Point(insect12.X, insect12.Y));
					points.Add(new Point(insect232.X, insect232.Y));
					points.Add(new Point(line2.Begin.X, line2.Begin.Y));

					SplineConfiguration p2 = new SplineConfiguration(points, true);

					// Create the third path
					points = new List<Point>();
					// The third and fourth parts fill the wide end, closing against insect232 and
					// insect131.
					points.Add(new Point(line2a.Begin.X, line2a.Begin.Y));
					points.Add(new Point(line2a.End.X, line2a.End.Y));
					points.Add(new Point(insect232.X, insect232.Y));
					points.Add(new Point(line2a.LeftBegin.X, line2a.LeftBegin.Y));

					SplineConfiguration p3 = new SplineConfiguration(points, true);

					// Create the fourth path
					points = new List<Point>();
					points.Add(new Point(line1a.End.X, line1a.End.Y));
					points.Add(new Point(line1a.Begin.X, line1a.Begin.Y));
					points.Add(new Point(insect131.X, insect131.Y));
					points.Add(new Point(line2a.LeftBegin.X, line2a.LeftBegin.Y));

					SplineConfiguration p4 = new SplineConfiguration(points, true);

					listConfiguration.Add(p1);
					listConfiguration.Add(p2);
					listConfiguration.Add(p3);
					listConfiguration.Add(p4);

					// Order is compared as a string. Only "2" and "3" add the extra parts from
					// DoubleBondProcess or TripleBondProcess, and only in this wide branch.
					if (Order.Equals("2"))
					{
						listConfiguration.AddRange(DoubleBondProcess());
					}
					else if (Order.Equals("3"))
					{
						listConfiguration.AddRange(TripleBondProcess());
					}
				}
				else
				{
					// Create splines
					List<Point> points = new List<Point>();
					
					// The points go in as left, center and right of the widest end, then left,
					// center and right of the narrowest end. These are the join point objects
					// themselves, unlike the other branch, which builds new Point instances.
					points.Add(joinPointLeftWidestNode);
					points.Add(joinPointCenterWidestNode);
					points.Add(joinPointRightWidestNOde);
					points.Add(joinPointLeftNarrowestNode);
					points.Add(joinPointCenterNarrowestNode);
					points.Add(joinPointRightNarrowestNode);

					listConfiguration.Add(new SplineConfiguration(points, true));
				}

				// The Display value becomes the composite's name.
				configuration = new CompositeShapeConfiguration(display, listConfiguration);

				// Cut the bond parts where other bonds cross them
				List<ParsedElement> crossBonds = (Environment as CDXMLEnvironment).GetCrossBonds(element.Id);
				// A null list means nothing crosses this bond, and the parts stay as built.
				if (crossBonds != null)
				{
					List<Region> listRegion = new List<Region>();
					List<IShapeBuilderConfiguration> listConfigurations = (configuration as CompositeShapeConfiguration).Configurations;

					foreach (IShapeBuilderConfiguration item in listConfigurations)
					{
						// Each part becomes a Region in the same order as listConfigurations.
						listRegion.Add(CreateBondRegionFromConfigurations(item));
					}

					// The composite is replaced, so the Display name gives way to "Bond's parts"
					// and any extra order parts are now Region-based as well.
					configuration = new CompositeShapeConfiguration("Bond's parts", CrossBondProcess(listRegion, crossBonds));
				}

				((CompositeShapeConfiguration) configuration).IsFill = true;
				((CompositeShapeConfiguration) configuration).Color = this.Color;
				((CompositeShapeConfiguration) configuration).ZOrder = zOrder;

				// The fill, color and z-order above are applied to whichever composite is current,
				// with or without cross bonds.
				ResultingConfiguration = configuration;
			}
		}
		
		/// <summary>
		/// Clears the join points so values from one element are not reused for the next.
		/// </summary>
		protected override void Cleanup()
		{
			this.joinPointLeftWidestNode = null;
			this.joinPointCenterWidestNode = null;
			this.joinPointRightWidestNOde = null;
			this.joinPointLeftNarrowestNode = null;
			this.joinPointCenterNarrowestNode = null;
			this.joinPointRightNarrowestNode = null;
		}
		
		/// <summary>
		/// The base call and RecalculateBondJoinPoints must run first, because the pointBegin and
		/// pointEnd fields are copied after them. With Display "HollowWedgeBegin" the narrow end is
		/// at the begin point; any other value puts the wide end there.
		/// </summary>
		protected override void InitializeBondJoinPoints()
		{
			base.InitializeBondJoinPoints();
			string display = Element.GetAttribute("Display");
			
			RecalculateBondJoinPoints();
			
			if (display.Equals("HollowWedgeBegin"))
			{
				this.joinPointLeftNarrowestNode = this.pointBeginLeft;
				this.joinPointCenterNarrowestNode = this.pointBeginCenter;
				this.joinPointRightNarrowestNode = this.pointBeginRight;
				this.joinPointLeftWidestNode = this.pointEndLeft;
				this.joinPointCenterWidestNode = this.pointEndCenter;
				this.joinPointRightWidestNOde = this.pointEndRight;
			}
			else
			{
				this.joinPointLeftWidestNode = this.pointBeginLeft;
				this.joinPointCenterWidestNode = this.pointBeginCenter;
				this.joinPointRightWidestNOde = this.pointBeginRight;
				this.joinPointLeftNarrowestNode = this.pointEndLeft;
				this.joinPointCenterNarrowestNode = this.pointEndCenter;
				this.joinPointRightNarrowestNode = this.pointEndRight;
			}
		}
		
		/// <summary>
		/// Returns the overlap pieces of each crossing bond first, then the bond parts left over.
		/// The regions in bondPartsArea are changed in place.
		/// </summary>
		protected List<IShapeBuilderConfiguration> CrossBondProcess(List<Region> bondPartsArea, List<ParsedElement> crossBonds)
		{
			List<IShapeBuilderConfiguration> result = new List<IShapeBuilderConfiguration>();
			
			foreach (ParsedElement item in crossBonds)
			{
				if (item.HasAttribute("B"))
				{
					Region overlapBondArea = CreateOverlapAreaRegion(item);
					GeometricLine mainLine = new GeometricLine(
						"", // We don't need id
						new Point(this.X1, this.Y1),
						new Point(this.X2, this.Y2),
						BondProcessor<E>.GetBeginWidth(this.Element), BondProcessor<E>.GetEndWidth(this.Element));

					// The outline of this bond runs from the left edge begin to end, then from the
					// right edge end to begin, and is closed into a quadrilateral using the
					// element's begin and end widths.
					GraphicsPath mainPath = new GraphicsPath();
					mainPath.AddLine((float) mainLine.LeftBegin.X, (float) mainLine.LeftBegin.Y, (float) mainLine.LeftEnd.X, (float) mainLine.LeftEnd.Y);
					mainPath.AddLine((float) mainLine.RightEnd.X, (float) mainLine.RightEnd.Y, (float) mainLine.RightBegin.X, (float) mainLine.RightBegin.Y);
					mainPath.CloseFigure();

					List<Line> crossBondLines = CreateOverlapLines(item);

					foreach (Line line in crossBondLines)
					{
						// Each overlap line is widened to LineWidth and closed into a
						// quadrilateral in the same way as mainPath.
						GeometricLine overlapBond = new GeometricLine(
							"", // We don't need id
							line.Begin, line.End,
							this.LineWidth);
						GraphicsPath path = new GraphicsPath();
						path.AddLine((float)overlapBond.LeftBegin.X, (float)overlapBond.LeftBegin.Y,
						             (float)overlapBond.LeftEnd.X, (float)overlapBond.LeftEnd.Y);
						path.AddLine((float)overlapBond.RightEnd.X, (float)overlapBond.RightEnd.Y,
						             (float)overlapBond.RightBegin.X, (float)overlapBond.RightBegin.Y);
						path.CloseFigure();

						// A fresh Region is made from mainPath for each line, so every
						// intersection starts from the full bond outline and not from an earlier
						// result.
						Region overlap = new Region(mainPath);
						overlap.Intersect(path);

						result.Add(CreateConfigurationFromRegion(overlap));
					}

					// After all crossing elements have been processed, each part has every overlap
					// area removed from it.
					foreach (Region bondArea in bondPartsArea)
					{
						// Exclude overlap area from the bond part
						bondArea.Exclude(overlapBondArea);
					}
				}
				else
				{
					result = null;
				}
			}

			// Create new bond parts
			foreach (Region bondArea in bondPartsArea)
			{
				// The remaining parts are appended after all overlap pieces.
				result.Add(CreateConfigurationFromRegion(bondArea));
			}

			return result;
		}
		#endregion
	}
}
