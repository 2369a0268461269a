/*
 * Builds the drawing configuration for one chemistry node element, chosen by its attributes.
 * Configure reads the node's position and optional NodeType, and Cleanup clears them. Process
 * checks the cases in a fixed order: a hydrogen dot or dash, then an external connection marker
 * (polymer bead, wavy line, star or numbered diamond), then a variable or multi attachment symbol.
 * The first case that matches sets ResultingConfiguration. FindHDashDirection looks at the bonds
 * joined to the node to choose the side for the hydrogen dash.
 */
using System;
using System.Collections.Generic;
using translator;
using translator.utils;
using System.Diagnostics;
using System.Drawing;
using translator.graphics.shapes.builders.configurations;
using translator.graphics;
using translator.graphics.gradients;
using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
	public class NodeProcessor<E> : CDXMLProcessor<E> where E : translator.Environment
	{
		private const double POLYMER_BEAD_FONT_SIZE_PROPORTION = 0.75;
        public const double DIAMOND_FONT_SIZE_PROPORTION = 0.75;
		private const string STAR_SYMBOL_FONT = "Times New Roman";
		private const string STAR_CHARACTER = "*";
		private const int FONT_SIZE_DEFAULT = 10;
		private const int FULL_WHITE_COLOR = 765;
		
		/// <summary>
		/// Node coordinates parsed from the environment in Configure; Process and
		/// FindHDashDirection measure every offset from this point.
		/// </summary>
		private utils.Point position;
		private String nodeType;

		public NodeProcessor():base()
		{

		}

		protected override void Configure()
		{

			base.Configure();
			
			translator.cdxml.CDXMLEnvironment env = ((translator.cdxml.CDXMLEnvironment)(object) (Environment));
			ParsedElement element = Element;
			// ParseCoords gets a null element here, while the bond-neighbour lookups below pass
			// the node element.
			position=ParseCoords(env.GetCoords(element.Id),null);
			// nodeType stays null when the attribute is missing, and a null value turns off the
			// attachment branch at the end of Process.
			if (element.HasAttribute("NodeType"))
			{
				nodeType=element.GetAttribute("NodeType");
			}
			
		}

		protected override void Cleanup()
		{
			// Clears the per-node values read by Configure before the base cleanup runs.
			position=null;
			nodeType=null;
			base.Cleanup();
		}
		protected override void Process()
		{
			translator.ParsedElement element=Element;
			translator.cdxml.CDXMLEnvironment env= ((translator.cdxml.CDXMLEnvironment)(object) (Environment));
			// The branches are tested in order and only the first match draws. A node with HDot or
			// HDash set is never treated as an external connection or attachment. If nothing
			// matches, this method leaves ResultingConfiguration alone.
			if (element.HasAttribute("HDot") && StringUtils.EqualsIgnoreCase(element.GetAttribute("HDot"), "Yes") ||
				element.HasAttribute("HDash") && StringUtils.EqualsIgnoreCase(element.GetAttribute("HDash"), "Yes") )
			{
				// Both hydrogen marks scale with the line width. For lineWidth 1, width is 2.5.
				double width = 5 * lineWidth / 2;
				// When both HDot and HDash are "Yes", only the dot is drawn.
				if (element.HasAttribute("HDot") && StringUtils.EqualsIgnoreCase(element.GetAttribute("HDot"), "Yes"))
				{
					CircleConfiguration shapeGeneratorConfig = new CircleConfiguration(position, width);
					shapeGeneratorConfig.IsFill = true;
					shapeGeneratorConfig.Color = this.color;
					shapeGeneratorConfig.StrokeWidth = 0;
					shapeGeneratorConfig.ZOrder = this.zOrder;
					this.ResultingConfiguration = shapeGeneratorConfig;
				}
				else if (element.HasAttribute("HDash") && StringUtils.EqualsIgnoreCase(element.GetAttribute("HDash"), "Yes"))
				{
					List<IShapeBuilderConfiguration> shapeGeneratorConfigs = new List<IShapeBuilderConfiguration>();
					// direction is +1 or -1. It flips the dash to one side of the node along Y.
					int direction = FindHDashDirection();
					// With lineWidth 1 and width 2.5, point1 is (X - 1.75, Y + 3.5*direction -
					// 0.5) and point2 is (X + 1.25, the same Y). That gives a 3-unit segment that
					// starts half a line width left of centre.
					Point point1 = new Point(this.position.X - (width + this.lineWidth) / 2, this.position.Y + (width + this.lineWidth) * direction - this.lineWidth / 2);
					Point point2 = new Point(this.position.X + width / 2, point1.Y);
					SegmentConfiguration shapeGeneratorConfig1 = new SegmentConfiguration(point1, point2);
					shapeGeneratorConfig1.StrokeWidth = this.lineWidth;
					shapeGeneratorConfig1.Color = this.color;
					shapeGeneratorConfig1.ZOrder = this.zOrder;
					shapeGeneratorConfigs.Add(shapeGeneratorConfig1);

					// The second stroke is the first one moved by width*direction along the π/2
					// angle, so the two strokes form a parallel pair.
					Point point3 = GeometricOperations.Offset(point1, 0.5 * Math.PI, width * direction);
					Point point4 = GeometricOperations.Offset(point2, 0.5 * Math.PI, width * direction);
					SegmentConfiguration shapeGeneratorConfig2 = new SegmentConfiguration(point3, point4);
					shapeGeneratorConfig2.StrokeWidth = this.lineWidth;
					shapeGeneratorConfig2.Color = this.color;
					shapeGeneratorConfig2.ZOrder = this.zOrder;
					shapeGeneratorConfigs.Add(shapeGeneratorConfig2);

					// The id is prefixed with "HDash" so that it differs from ids built from the
					// same element id elsewhere.
					CompositeShapeConfiguration shapeGeneratorConfig3 = new CompositeShapeConfiguration("HDash" +
						element.Id, shapeGeneratorConfigs);
					shapeGeneratorConfig3.ZOrder = this.zOrder;
					this.ResultingConfiguration = shapeGeneratorConfig3;
				}
			}
			else if (element.HasAttribute("ExternalConnectionType") && !element.GetAttribute("ExternalConnectionType").Equals("Unspecified"))
			{
				// Only the first joined bond supplies widths and the far node, so this branch
				// needs at least one bond joined to the node.
				List<ParsedElement>  bonds = env.GetJoinedBonds(element.Id);
				ParsedElement joinedBond = bonds[0];
				double joinedBondWidth;

				// Widths fall back to the processor's own lineWidth and boldWidth when the bond
				// does not set them.
				if (joinedBond.HasAttribute("LineWidth"))
				{
			 		joinedBondWidth = Double.Parse(joinedBond.GetAttribute("LineWidth"));
				}
				else
				{
					joinedBondWidth = lineWidth;
				}

				double boldWidth;
				if (joinedBond.HasAttribute("BoldWidth"))
				{
					boldWidth = Double.Parse(joinedBond.GetAttribute("BoldWidth"));
				}
				else
				{
					boldWidth = this.boldWidth;
				}

				string elementType = element.GetAttribute("ExternalConnectionType");
				if (elementType != null)
				{
					if (StringUtils.EqualsIgnoreCase(elementType, "PolymerBead"))
					{
						// Diameter of the bead. For LabelFontSize 10 and lineWidth 1, it is (7.5 +
						// 2) * 2 = 19, and the circle gets 9.5.
						double radius = (env.LabelFontSize * POLYMER_BEAD_FONT_SIZE_PROPORTION + 
							lineWidth * 2) * 2.0; 
						CircleConfiguration config = new CircleConfiguration(position, radius / 2);
						config.Id = base.Element.Id;
						config.Color = this.color;
						config.StrokeWidth = this.lineWidth;
						config.ZOrder = this.zOrder;

						// A colour whose channels sum to FULL_WHITE_COLOR gets a flat fill. Any
						// other colour gets a radial gradient shading.
						if (this.color.Blue + this.color.Green + this.color.Red != FULL_WHITE_COLOR)
						{
							config.IsShaded = true;
							config.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
						}
						else
						{
							config.IsFill = true;
							config.FillColor = this.color;
						}

						this.ResultingConfiguration = config;
					}
					else if(StringUtils.EqualsIgnoreCase(elementType, "Wavy"))
					{
						string otherNodeID;
						// The bond's other end is whichever of its B/E attributes does not name
						// this node.
						if (joinedBond.GetAttribute("B").Equals(element.Id))
						{
							otherNodeID = joinedBond.GetAttribute("E");
						}
						else
						{
							otherNodeID = joinedBond.GetAttribute("B");
						}
						Point otherNodePoint = ParseCoords(env.GetCoords(otherNodeID), element);
						double deltax = position.X - otherNodePoint.X;
						double deltay = position.Y - otherNodePoint.Y;

						double dist = GeometricOperations.Distance(deltax, deltay);

						// Normalises the vector from the neighbour to this node. A neighbour at
						// the same position would make dist zero.
						deltax = deltax / dist;
						deltay = deltay / dist;

						// Rotates the unit vector by 90 degrees, (dx, dy) to (-dy, dx), so the
						// wavy line crosses the bond at a right angle.
						double tmp = deltax;
						deltax = -deltay;
						deltay = tmp;

						// Half-length of the wavy line. For a neighbour at (X-10, Y),
						// LabelFontSize 10 and bond width 1, the endpoints become (X, Y-9.5) and
						// (X, Y+9.5).
						double offset = env.LabelFontSize * POLYMER_BEAD_FONT_SIZE_PROPORTION +
							joinedBondWidth * 2;
						deltax *= offset;
						deltay *= offset;

						Point point1 = new Point((position.X - deltax), (position.Y - deltay));
						Point point2 = new Point((position.X + deltax), (position.Y + deltay));
						// The wavy path comes from the environment between the two endpoints, with
						// half the bold width as its third argument.
						List<SegmentConfiguration> segList = env.GetWavySegments(point1, point2, boldWidth/2);
						SplineConfiguration shape = new SplineConfiguration(segList);
						shape.Color = this.color;
						shape.StrokeWidth = joinedBondWidth;
						shape.LineCap = LineCap.Round;
						shape.ZOrder = this.zOrder;
						this.ResultingConfiguration = shape;
					}
					else if(StringUtils.EqualsIgnoreCase(elementType, "Star"))
					{
						//A star is meant to represent a metal center that
						//has an "eta = 5" coordination.

						FontFamily family = new FontFamily(STAR_SYMBOL_FONT);
						// Ascent over em height gives the ascender height of the star font at size
						// FONT_SIZE_DEFAULT. Half of it is added to Y so that the glyph sits
						// vertically centred on the node.
						double fontAscenderHeight = family.GetCellAscent(System.Drawing.FontStyle.Regular);
						double starHeight =  FONT_SIZE_DEFAULT * fontAscenderHeight / family.GetEmHeight(System.Drawing.FontStyle.Regular);
						double starWidth = -0.4;
						//width is empirically determined.
						double starY = starHeight / 2;

						CompositeTextConfiguration config = new CompositeTextConfiguration(element.Id);
						TextConfiguration textConfig = new TextConfiguration(position.X + starWidth, position.Y + starY, 1);
						translator.graphics.Font font = new translator.graphics.Font();
						
						font.Name = STAR_SYMBOL_FONT;
						font.CharSet = element.GetAttribute("CharSet");
						// The star is drawn at the label font size, while its vertical offset was
						// computed at FONT_SIZE_DEFAULT.
						font.Size = env.LabelFontSize.ToString();
						font.Style = new translator.graphics.StyleElement(env.LabelFace);
						textConfig.AddPart(STAR_CHARACTER, font, color);
						
						config.AddLine(textConfig); //this will be the star in centered

						config.Justification = TextConfiguration.theCenterJustification;
						config.ZOrder = this.zOrder;
						this.ResultingConfiguration = config;
					}
					else if(StringUtils.EqualsIgnoreCase(elementType, "Diamond"))
					{

						List<IShapeBuilderConfiguration> diamondShapeGenConfigs = new List<IShapeBuilderConfiguration>();
						// The diamond is drawn one z level above its joined bond, so it covers the
						// bond end.
						int diamondZOrder=joinedBond.ZOrder;
                        diamondZOrder++;
						double diamondFontSize = env.LabelFontSize*DIAMOND_FONT_SIZE_PROPORTION;
                        // Side of the bounding square. With LabelFontSize 10 and bond width 1, it
                        // is 7.5 + 2 = 9.5, so the corners lie 4.75 from the node.
                        double boundingRectEdgeLength = diamondFontSize + joinedBondWidth * 2;
						double radius = boundingRectEdgeLength / 2;
						Point leftPnt = new Point(position.X - radius, position.Y);
                        Point topPnt = new Point(position.X, position.Y - radius);
                        Point rightPnt = new Point(position.X + radius, position.Y);
                        Point bottomPnt = new Point(position.X, position.Y + radius);
						
						SegmentConfiguration leftTop = new SegmentConfiguration(leftPnt,topPnt);
						SegmentConfiguration topRight = new SegmentConfiguration(topPnt,rightPnt);
						SegmentConfiguration rightBottom = new SegmentConfiguration(rightPnt,bottomPnt);
						// Only three sides are listed; IsClosed on the spline closes the fourth,
						// bottom-to-left side.
						List<SegmentConfiguration> diamondSegs = new List<SegmentConfiguration>();
						diamondSegs.Add(leftTop);
						diamondSegs.Add(topRight);
						diamondSegs.Add(rightBottom);
						SplineConfiguration diamondSpline = new SplineConfiguration(diamondSegs);
						diamondSpline.Color = this.color;
						diamondSpline.IsFill = true;
						diamondSpline.StrokeWidth = 0;
						diamondSpline.IsClosed = true;
						diamondSpline.ZOrder = diamondZOrder;
						diamondShapeGenConfigs.Add(diamondSpline);

						// The label inside the diamond is the attachment point rank that the
						// environment reports for this node.
						String diamondType = env.GetAttachmentPointRank(element).ToString();
						string textFont = element.GetAttribute("Font");
						System.Drawing.Drawing2D.GraphicsPath textPath =
							env.CreateTextLayout(diamondType, position.X, position.Y, textFont, 
							    0, (float)diamondFontSize,0);

						// for vertical alignment:
						System.Drawing.FontFamily family = new System.Drawing.FontFamily(element.GetAttribute("Font"));
						double fontAscenderHeight = family.GetCellAscent(System.Drawing.FontStyle.Regular);
						// Ascender height at the diamond font size, used like the star's offset to
						// centre the rank text vertically on the node.
						double diamondCharHeight = diamondFontSize * fontAscenderHeight / 
						   family.GetEmHeight(System.Drawing.FontStyle.Regular);
						// const the first half of diamondCharHeight used for the offset of y (from the point)
						double diamondCharHeightFirstHalf = diamondCharHeight / 2;
						
						// for (should be) hor. direction:
						double diamondCharWidth = -0.2; // There is no specific meaning
						
						CompositeTextConfiguration textConfig = new CompositeTextConfiguration(element.Id);
						TextConfiguration config = new TextConfiguration(position.X + diamondCharWidth,
							position.Y + diamondCharHeightFirstHalf, 1);
						translator.graphics.Font attachmentFont = new translator.graphics.Font();
						
						attachmentFont.Name=textFont;
						attachmentFont.Size = diamondFontSize.ToString();
						attachmentFont.Style = new translator.graphics.StyleElement(env.LabelFace);
						attachmentFont.CharSet = element.GetAttribute("CharSet");
						// The rank is written in the background colour, so it shows as a cut-out
						// inside the filled diamond.
						config.AddPart(diamondType,attachmentFont,ConvertColor(env.BackgroundColor));
						
						textConfig.Justification=TextConfiguration.theCenterJustification;
						textConfig.ZOrder = diamondZOrder;
						textConfig.AddLine(config);

						diamondShapeGenConfigs.Add(textConfig);
						CompositeShapeConfiguration diamondConfig = new CompositeShapeConfiguration("Diamond" + element.Id, diamondShapeGenConfigs);
						diamondConfig.ZOrder = diamondZOrder;
						this.ResultingConfiguration = diamondConfig;
					}
				}
			}
			else if (nodeType != null && 
				(StringUtils.EqualsIgnoreCase(nodeType, "VariableAttachment") || StringUtils.EqualsIgnoreCase(nodeType, "MultiAttachment") && !env.HasNodeAttachedBonds(element.Id)))
			{
				// Because && binds tighter than ||, VariableAttachment always draws, while
				// MultiAttachment draws only when the node has no attached bonds.
				List<IShapeBuilderConfiguration> shapeGeneratorConfigs = new List<IShapeBuilderConfiguration>();
				if (StringUtils.EqualsIgnoreCase(nodeType, "VariableAttachment"))
				{
					// Only VariableAttachment gets the centre dot, with a diameter of twice the
					// line width.
					double fillCircleDiameter = lineWidth * 2;
					CircleConfiguration shapeGeneratorConfig = new CircleConfiguration(this.position, fillCircleDiameter / 2);
					shapeGeneratorConfig.IsFill = true;
					shapeGeneratorConfig.StrokeWidth = 0;
					
					shapeGeneratorConfigs.Add(shapeGeneratorConfig);
				}

				// The symbol centre is moved half a line width up and left of the node position.
				double deltaByTwo = -lineWidth / 2;
				Point boundingRectTopLeft = this.position.Add(new Point(deltaByTwo, deltaByTwo));
				double halfX = lineWidth * 2;
				double halfY = lineWidth * 2 * Math.Sqrt(3);
				// Three strokes through the centre. The vertical one spans ±2*halfX =
				// ±4*lineWidth. Each diagonal ends at (±2√3, ±2)*lineWidth, also 4*lineWidth from
				// the centre and 30 degrees off horizontal, so all six arms are equal and 60
				// degrees apart.
				SegmentConfiguration leftRight = new SegmentConfiguration(new Point(boundingRectTopLeft.X, boundingRectTopLeft.Y - (halfX * 2)), new Point(boundingRectTopLeft.X, boundingRectTopLeft.Y + (halfX * 2)));
				leftRight.StrokeWidth = this.lineWidth;
				SegmentConfiguration topLeftToBottomRight = new SegmentConfiguration(new Point(boundingRectTopLeft.X - halfY, boundingRectTopLeft.Y - halfX), new Point(boundingRectTopLeft.X + halfY, boundingRectTopLeft.Y + halfX));
				topLeftToBottomRight.StrokeWidth = this.lineWidth;
				SegmentConfiguration bottomLeftToTopRight = new SegmentConfiguration(new Point(boundingRectTopLeft.X - halfY, boundingRectTopLeft.Y + halfX), new Point(boundingRectTopLeft.X + halfY, boundingRectTopLeft.Y - halfX));
				bottomLeftToTopRight.StrokeWidth = this.lineWidth;
				shapeGeneratorConfigs.Add(leftRight);
				shapeGeneratorConfigs.Add(topLeftToBottomRight);
				shapeGeneratorConfigs.Add(bottomLeftToTopRight);

				CompositeShapeConfiguration shapeGeneratorConfig1 = new CompositeShapeConfiguration(
					nodeType + element.Id, shapeGeneratorConfigs);
				shapeGeneratorConfig1.ZOrder = this.zOrder;
				// The colour is set only on the composite; the dot and the strokes carry no colour
				// of their own.
				shapeGeneratorConfig1.Color = this.color;
				this.ResultingConfiguration = shapeGeneratorConfig1;
			}
		}

		/// <summary>
		/// Returns -1 or +1 for the side that gets the hydrogen dash. It takes the steepest
		/// absolute slope among joined bonds with negative deltaY ("top") and among the rest
		/// ("bottom"). It picks -1 only when the bottom side is steeper, so ties, including a node
		/// with no bonds, give +1.
		/// </summary>
		private int FindHDashDirection()
		{
			ParsedElement element = this.Element;
			translator.cdxml.CDXMLEnvironment env = ((translator.cdxml.CDXMLEnvironment)(object)(this.Environment));
			double topSlope = 0;
			double bottomSlope = 0;
			int direction = 1;
			List<ParsedElement> joinedBonds = env.GetJoinedBonds(element.Id);
			foreach (ParsedElement joinedBond in joinedBonds)
			{
				string otherNodeID;
				if (joinedBond.GetAttribute("B").Equals(element.Id))
				{
					otherNodeID = joinedBond.GetAttribute("E");
				}
				else
				{
					otherNodeID = joinedBond.GetAttribute("B");
				}
				Point otherNodePoint = ParseCoords(env.GetCoords(otherNodeID), element);
				double deltaX = otherNodePoint.X - this.position.X;
				double deltaY = otherNodePoint.Y - this.position.Y;
				
				// A vertical bond has no finite slope, so its side gets the value 9.999999E6
				// instead. A bond pointing to negative Y therefore gives +1 unless an earlier
				// bottom bond was steeper still.
				if (deltaX == 0)
				{
					if (deltaY < 0)
					{
						topSlope = 9.999999E6;
					}
					else
					{
						bottomSlope = 9.999999E6;
					}
					// The loop stops at the first vertical bond, so bonds after it are not
					// compared.
					break;
				}

				double slope = GeometricOperations.Slope(this.position.X, this.position.Y, otherNodePoint.X, otherNodePoint.Y);
				double absSlope = Math.Abs(slope);
				// deltaY of exactly zero counts as a bottom bond.
				if (deltaY < 0)
				{
					if (absSlope > topSlope)
					{
						topSlope = absSlope;
					}
				}
				else
				{
					if (absSlope > bottomSlope)
					{
						bottomSlope = absSlope;
					}
				}
			}

			if (topSlope < bottomSlope)
			{
				direction = -1;
			}
			
			return direction;
		}
		

	}
}
