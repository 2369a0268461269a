/*
 * Turns a bond element into drawing configurations: stroked segments, filled polygons and GDI+
 * regions for single, double, triple and quadruple bonds. Configure reads the node coordinates,
 * spacing and order from the element. InitializeBondJoinPoints then fixes the begin and end join
 * points, pulling them back from attached labels and setting bondAngle, and the Double-, Triple-
 * and QuadrupleBondProcess methods build their lines from those points. Neighbouring bonds found
 * by FindAppendages decide both which side a double bond's second line goes on and how line ends
 * are trimmed or mitred. Regions are used to cut bonds against label text and crossing bonds, and
 * Cleanup clears the per-element state between elements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GdiPlusHelper.Dom;
using translator;
using translator.cdxml;
using translator.graphics;
using translator.graphics.shapes;
using translator.graphics.shapes.builders;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using Environment = translator.Environment;
using Point = translator.utils.Point;
using Font = translator.graphics.Font;
using Color = translator.graphics.Color;

namespace translator.processors.cdxml
{
/// <summary>
/// Instance methods that need the environment cast Environment to CDXMLEnvironment through object,
/// because E is only known to derive from Environment. An environment of any other runtime type
/// makes that cast throw InvalidCastException. The static helpers instead take the environment from
/// the element they are given.
/// </summary>
public abstract class BondProcessor<E> : CDXMLProcessor<E> where E : Environment
{
	private const double WidthCutArea = 100.0;
	private const double HeightCutArea = 100.0;
	/// <summary>
	/// The three position codes are the values CalculateDoublePosition returns and doublePosition
	/// holds: the second line of a double bond on one side of the main line, on the other side, or
	/// two lines centred on the axis. Cleanup sets -1, which matches none of them.
	/// </summary>
	protected const int RightDoublePosition = 0;
	protected const int LeftDoublePosition = 1;
	protected const int CenterDoublePosition = 2;
	/// <summary>
	/// FindAppendages accepts a neighbouring bond only when the cosine it computes is above
	/// COSINE_THRESHOLD_OUT and at most COSINE_THRESHOLD_IN.
	/// </summary>
	private static readonly double COSINE_THRESHOLD_IN = Math.Cos(0.2617993877991494);
	private const double COSINE_THRESHOLD_OUT = -0.9767;
	private const int RenderContextWidth = 100;
	private const int RenderContextHigh = 100;
	private const double BondSpacingLineWidthProportion = 2.0;
	private const double FontSizePercentForSuperscript = 0.75;
	private const double FontSizePercentForSubscript = 0.75;
	/// <summary>
	/// GetClosestPoint scales regions up by this factor before taking their bounds, and
	/// IntersectBondWithBound divides those bounds by the same constant to return to drawing units.
	/// </summary>
	private const float BoundsScale = 10;
	/// <summary>
	/// The order strings are compared with the element's Order attribute. GetBondWidth and
	/// InitializeBondJoinPoints also parse the order as a number, and "dative" is the one value
	/// kept away from Double.Parse there.
	/// </summary>
	private const string Bond = "bond";
	private const string SimpleBondOrder = "1";
	private const string DoubleBondOrder = "2";
	private const string DoubleDashedBondOrder = "1.5";
	private const string TripleBondOrder = "3";
	private const string QuadrupleBondOrder = "4";
	private const string DativeBondOrder = "dative";
	/// <summary>
	/// InitializeBondJoinPoints caps each end's margin at this fraction of the distance between the
	/// recalculated ends. For a bond 20 long, margins above 5 become 5.
	/// </summary>
	private const double MaxMarginWidthPercentage = 0.25;
	/// <summary>
	/// These hold the node coordinates of the bond's begin (x1, y1) and end (x2, y2) as Configure
	/// reads them. Unlike the join points, they are never moved for label clearance.
	/// </summary>
	private double x1;
	private double y1;
	private double x2;
	private double y2;
	/// <summary>
	/// This is the raw BondSpacing attribute. CalculateBondSpacing reads a negative value as an
	/// absolute distance and a positive one as a percentage of bond length.
	/// </summary>
	private double bondSpacing;
	/// <summary>
	/// This holds the Order attribute text, or "1" when the attribute is missing. It is null after
	/// Cleanup, and stays so until Configure finds all four spacing and width attributes.
	/// </summary>
	private String bondOrder;
	/// <summary>
	/// These are the line ends from ParseCoords. The process methods measure double, triple and
	/// quadruple spacing on them.
	/// </summary>
	protected Point bondBegin;
	protected Point bondEnd;
	/// <summary>
	/// Half of the subscript-sized label height plus the line width. It is set only when that end's
	/// node is a floating attachment point, and is otherwise left at zero.
	/// </summary>
	protected double attachmentPointOffsetBegin;
	protected double attachmentPointOffsetEnd;
	/// <summary>
	/// Holds one of the three position codes. Configure sets it for orders "2" and "1.5", and
	/// DoubleBondProcess branches on it.
	/// </summary>
	protected int doublePosition;
	/// <summary>
	/// Join points at each end: the centre lies on the bond axis, and left and right lie half the
	/// end width to either side. They come from the environment, from InitializeBondJoinPoints or
	/// from RecalculateBondJoinPoints, and the process methods draw from the centres.
	/// </summary>
	protected Point pointBeginLeft;
	protected Point pointBeginCenter;
	protected Point pointBeginRight;
	protected Point pointEndLeft;
	protected Point pointEndCenter;
	protected Point pointEndRight;
	/// <summary>
	/// The direction from the recalculated begin to the recalculated end, set by
	/// InitializeBondJoinPoints. The process and overlap methods offset perpendicular to it, so
	/// they must run after that method.
	/// </summary>
	protected double bondAngle;

	/// <summary>
	/// These are read-only views of the node coordinates, the order and the raw spacing for
	/// subclasses. Only Configure and Cleanup write the underlying fields.
	/// </summary>
	protected double X1 {
		get { return x1; }
	}

	protected double Y1 {
		get { return y1; }
	}

	protected double X2 {
		get { return x2; }
	}

	protected double Y2 {
		get { return y2; }
	}

	protected String Order {
		get { return bondOrder; }
	}

	protected double BondSpacing {
		get { return bondSpacing; }
	}

	public BondProcessor()
	{
	}

	/// <summary>
	/// Geometry is read only when BondSpacing, HashSpacing, LineWidth and BoldWidth are all
	/// present. Otherwise coordinates, spacing and order keep their previous values. The element is
	/// read only after base.Configure has run.
	/// </summary>
	protected override void Configure()
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		base.Configure();
		ParsedElement elem = Element;
		if (elem.HasAttribute("BondSpacing") && elem.HasAttribute("HashSpacing") && elem.HasAttribute("LineWidth") && elem.HasAttribute("BoldWidth"))
		{
			// When the element carries CrossingBonds, the whole element is handed to the
			// environment's CheckCrossBond.
			if (elem.HasAttribute("CrossingBonds"))
			{
				String crossBonds = elem.GetAttribute("CrossingBonds");
				theEnv.CheckCrossBond(elem);
			}
			
			// ParseCoords returns null when B or E is missing, and line.Begin would then throw
			// NullReferenceException.
			Line line = BondProcessor<E>.ParseCoords(Element);
			bondBegin = line.Begin;
			bondEnd = line.End;
			x1 = line.Begin.X;
			y1 = line.Begin.Y;
			x2 = line.End.X;
			y2 = line.End.Y;
			
			String beginAttachment = elem.GetAttribute("B");
			if (theEnv.IsFloatingAttachmentPoint(beginAttachment))
			{
				// Worked example: a label font size of 10 and a line width of 1 give (10 × 0.75 +
				// 1) / 2 = 4.25 as the offset at that end.
				attachmentPointOffsetBegin = (theEnv.LabelFontSize * FontSizePercentForSubscript + lineWidth) / 2;
			}
	
			String endAttachment = elem.GetAttribute("E");
			if (theEnv.IsFloatingAttachmentPoint(endAttachment))
			{
				attachmentPointOffsetEnd = (theEnv.LabelFontSize * FontSizePercentForSubscript + lineWidth) / 2;
			}
	
			double angle = GeometricOperations.Angle(x1, y1, x2, y2);
			Point newBeginPoint = null;
			Point newEndPoint = null;
			// Double.Parse is called without a format provider, so the current culture's decimal
			// separator applies to the attribute text.
			bondSpacing = Double.Parse(elem.GetAttribute("BondSpacing"));
			if (elem.HasAttribute("Order"))
			{
				bondOrder = elem.GetAttribute("Order");
				// An order "1.5" drawn with a dashed first line and a solid second line is treated
				// as order "1", so no doublePosition is computed for it. Plain "2" bonds and other
				// "1.5" bonds get their side from CalculateDoublePosition.
				if (bondOrder.Equals(DoubleDashedBondOrder) && elem.HasAttribute("Display2") && elem.HasAttribute("Display") && elem.GetAttribute("Display").Equals("Dash") && elem.GetAttribute("Display2").Equals("Solid"))
					bondOrder = SimpleBondOrder;
				else if (bondOrder.Equals(DoubleBondOrder) || (bondOrder.Equals(DoubleDashedBondOrder)))
					doublePosition = CalculateDoublePosition(elem);
			}
			else
				bondOrder = SimpleBondOrder;
		}
	}

	/// <summary>
	/// The begin and end margins differ only in which node id, B or E, they pass to
	/// CalculateMargin.
	/// </summary>
	protected double CalculateBeginMargin()
	{
		String nodeId = Element.GetAttribute("B");
		return CalculateMargin(nodeId);
	}

	protected double CalculateEndMargin()
	{
		String nodeId = Element.GetAttribute("E");
		return CalculateMargin(nodeId);
	}

	/// <summary>
	/// A per-node margin stored in the environment wins. When none is stored for the node (null),
	/// the environment-wide MarginWidth is used. A stored string that is not a number makes
	/// double.Parse throw FormatException.
	/// </summary>
	private double CalculateMargin(String nodeId)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		double result;
		String tmpStr = theEnv.GetNodeMarginWidth(nodeId);
		if (tmpStr != null)
			result = double.Parse(tmpStr);
		else
			result = theEnv.MarginWidth;
		return result;
	}

	/// <summary>
	/// Returns the point on the bond line that faces the begin node's label. The label is copied,
	/// cut to the single character at BeginAttach (index 0 by default) and relocated. Its perimeter
	/// point nearest the end node is then projected perpendicularly onto the node-to-node line.
	/// Returns null when B or E is missing, no label is attached, or the label has no P attribute.
	/// </summary>
	protected Point GetBeginTextClosestPoint()
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		ParsedElement element = Element;
		Point closestPoint = null;
		if (element.HasAttribute("B") && element.HasAttribute("E"))
		{
			ParsedElement attachedText = theEnv.GetAttachedText(Element.GetAttribute("B"));
			double anAngle = GeometricOperations.Angle(X1, Y1, X2, Y2);
			double newAngle = anAngle + Math.PI / 2;
			if (attachedText != null && attachedText.HasAttribute("P"))
			{
				// Working on a copy leaves the shared label element's value and position
				// untouched. SubtractTextShape instead edits the label element itself and restores
				// it afterwards.
				attachedText = attachedText.Copy();		
				int attachmentIndex = 0;
				if (element.HasAttribute("BeginAttach"))
				{
					attachmentIndex = Int32.Parse(element.GetAttribute("BeginAttach"));
				}

				String textValue = attachedText.Value;
				if (textValue.Length > 0)
				{
					// BeginAttach must be below the text length, or Substring throws
					// ArgumentOutOfRangeException. An empty text is left as it is.
					attachedText.Value = textValue.Substring(attachmentIndex, 1);
				}	
				Point auxPoint = theEnv.RelocateText(attachedText);
				attachedText.AddAttribute("P", auxPoint.X + " " + auxPoint.Y);
				Point pointOnShape = GetClosestPoint(new Point(X2, Y2), attachedText);
				// A point one unit from pointOnShape, at right angles to the bond, gives a second
				// point on the perpendicular. Intersecting that perpendicular with the
				// node-to-node line yields the foot of the perpendicular on the bond.
				Point pointInLine = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, newAngle, 1);
				closestPoint = GeometricOperations.Intersection(pointOnShape, pointInLine, new Point(x1, y1), new Point(x2, y2));
			}
		}
		return closestPoint;
	}

	/// <summary>
	/// Rebuilds the side join points symmetrically around the current centres. This happens only at
	/// ends that have no attach index and that the environment does not report as joined; other
	/// ends keep their side points. At the begin, left takes +width/2; at the end, left takes
	/// −width/2, matching InitializeBondJoinPoints.
	/// </summary>
	protected void RecalculateBondJoinPoints()
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		if (!Element.HasAttribute("BeginAttach") && !theEnv.IsBeginJoined(Element))
		{
			pointBeginLeft = GeometricOperations.Offset(pointBeginCenter, bondAngle + Math.PI / 2, GetBeginWidth(Element) / 2);
			pointBeginRight = GeometricOperations.Offset(pointBeginCenter, bondAngle + Math.PI / 2, -GetBeginWidth(Element) / 2);
		}
		if (!Element.HasAttribute("EndAttach") && !theEnv.IsEndJoined(Element))
		{
			pointEndLeft = GeometricOperations.Offset(pointEndCenter, bondAngle + Math.PI / 2, -GetEndWidth(Element) / 2);
			pointEndRight = GeometricOperations.Offset(pointEndCenter, bondAngle + Math.PI / 2, GetEndWidth(Element) / 2);
		}
	}

	/// <summary>
	/// Must run after Configure, because it reads x1..y2 and parses bondOrder. It takes join points
	/// from the environment, falling back to node coordinates, and shifts each end to the attached
	/// character of its label. Where a label is attached, it pulls that end back to the label's
	/// edge using a quadrilateral bond outline. It then caps the margins, moves the centres and
	/// rebuilds the side points inward by the margin.
	/// </summary>
	protected virtual void InitializeBondJoinPoints()
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object)this.Environment;
		ParsedElement element = this.Element;

		// The environment may hold precomputed join points for this bond. When it does not (null),
		// only the centre is set from the node coordinates, and the side points keep their earlier
		// values.
		JoinPointResult joinPointsBeginResults = theEnv.GetBondJoinPointBeginResults(element.Id);
		JoinPointResult joinPointsEndResults = theEnv.GetBondJoinPointEndResults(element.Id);

		if (joinPointsBeginResults != null)
		{
			this.pointBeginLeft = joinPointsBeginResults.Left;
			this.pointBeginCenter = joinPointsBeginResults.Center;
			this.pointBeginRight = joinPointsBeginResults.Right;
		}
		else
		{
			this.pointBeginCenter = new Point(x1, y1);
		}

		if (joinPointsEndResults != null)
		{
			this.pointEndLeft = joinPointsEndResults.Left;
			this.pointEndCenter = joinPointsEndResults.Center;
			this.pointEndRight = joinPointsEndResults.Right;
		}
		else
		{
			this.pointEndCenter = new Point(x2, y2);
		}

		// -1 marks "no attach index". RecalculatePositionWithRightAlignment maps it to the label's
		// full size, so there is no shift, and RecalculatePositionWithLeftAlignment maps it to 0,
		// which also leaves the position unmoved.
		int attachedIndex = -1;
		int attachedIndex2 = -1;
		if (element.HasAttribute("BeginAttach"))
		{
			attachedIndex = int.Parse(element.GetAttribute("BeginAttach"));
		}
		if (element.HasAttribute("EndAttach"))
		{
			attachedIndex2 = int.Parse(element.GetAttribute("EndAttach"));
		}
		Point newBeginPosition = RecalculateBeginPosition(attachedIndex);
		Point newEndPosition = RecalculateEndPosition(attachedIndex2);

		CompositeTextConfiguration beginAttached = GetBeginAttached(element);
		CompositeTextConfiguration endAttached = GetEndAttached(element);
		double beginMargin = CalculateBeginMargin();
		double endMargin = CalculateEndMargin();
		double auxBeginBondWidth = 0;
		double auxEndBondWidth = 0;

		// Bonds of order "1.5" or higher use the full multi-line width from GetBondWidth at both
		// ends, so the outline covers all the parallel lines. Single and dative bonds use their
		// display-dependent begin and end widths.
		if (beginAttached != null || endAttached != null)
		{
			if (!bondOrder.Equals(DativeBondOrder) && Double.Parse(bondOrder) >= Double.Parse(DoubleDashedBondOrder))
			{
				auxBeginBondWidth = GetBondWidth(Element);
				auxEndBondWidth = GetBondWidth(Element);
			}
			else
			{
				auxBeginBondWidth = GetBeginWidth(Element);
				auxEndBondWidth = GetEndWidth(Element);
			}
			// The outline is a four-sided polygon from the GeometricLine's left and right edges.
			// GraphicsPath joins consecutive AddLine calls in one figure, and CloseFigure adds the
			// fourth side.
			GeometricLine foolingBond = new GeometricLine(Bond, newBeginPosition, newEndPosition, auxBeginBondWidth, auxEndBondWidth);
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			path.StartFigure();
			path.AddLine(new System.Drawing.PointF((float)foolingBond.LeftBegin.X, (float)foolingBond.LeftBegin.Y), new System.Drawing.PointF((float)foolingBond.LeftEnd.X, (float)foolingBond.LeftEnd.Y));
			path.AddLine(new System.Drawing.PointF((float)foolingBond.LeftEnd.X, (float)foolingBond.LeftEnd.Y), new System.Drawing.PointF((float)foolingBond.RightEnd.X, (float)foolingBond.RightEnd.Y));
			path.AddLine(new System.Drawing.PointF((float)foolingBond.RightEnd.X, (float)foolingBond.RightEnd.Y), new System.Drawing.PointF((float)foolingBond.RightBegin.X, (float)foolingBond.RightBegin.Y));
			path.CloseFigure();

			if (beginAttached != null)
			{
				System.Drawing.Region flippedBondRegion = new System.Drawing.Region(path);
				// For the begin label the line is passed reversed, from end to begin, because
				// IntersectBondWithBound keeps the hit nearest the line's first point. The hit
				// nearest the far node is the label edge that faces the bond.
				Point offsetBeginPoint = GetClosestPoint(flippedBondRegion, beginAttached, new Line(newEndPosition, newBeginPosition), beginMargin);
				newBeginPosition = offsetBeginPoint;
			}
			if (endAttached != null)
			{
				System.Drawing.Region bondRegion = new System.Drawing.Region(path);
				// The end label is handled with the begin position as just updated, so a moved
				// begin changes the line used to find the end's cut.
				Point offsetEndPointRecalculated = GetClosestPoint(bondRegion, endAttached, new Line(newBeginPosition, newEndPosition), endMargin);
				newEndPosition = offsetEndPointRecalculated;
			}
		}

		bondAngle = GeometricOperations.Angle(newBeginPosition, newEndPosition);

		// Example: ends 20 apart cap margins at 5, so a node margin of 6 becomes 5 while a margin
		// of 3 stays as it is.
		double maxMargWidth = GeometricOperations.Distance(newBeginPosition, newEndPosition) * MaxMarginWidthPercentage;
		if (beginMargin > maxMargWidth)
		{
			beginMargin = maxMargWidth;
		}
		if (endMargin > maxMargWidth)
		{
			endMargin = maxMargWidth;
		}

		// A centre is moved only when the recalculated position differs from the current one;
		// otherwise no margin is applied at that end. Side points are rebuilt here only where the
		// environment supplied join points, and all three points then move margin units toward the
		// other end.
		if (!newBeginPosition.Equals(pointBeginCenter))
		{
			pointBeginCenter = newBeginPosition;
			if (joinPointsBeginResults != null)
			{
				pointBeginLeft = GeometricOperations.Offset(pointBeginCenter, bondAngle + Math.PI / 2, GetBeginWidth(element) / 2);
				pointBeginRight = GeometricOperations.Offset(pointBeginCenter, bondAngle - Math.PI / 2, GetBeginWidth(element) / 2);
				pointBeginLeft = GeometricOperations.Offset(pointBeginLeft, bondAngle, beginMargin);
				pointBeginRight = GeometricOperations.Offset(pointBeginRight, bondAngle, beginMargin);
			}
			pointBeginCenter = GeometricOperations.Offset(pointBeginCenter, bondAngle, beginMargin);
		}

		// Only the X of bondBegin is taken from the new centre; its Y keeps the node coordinate.
		// The process methods measure spacing on bondBegin.
		this.bondBegin.X = this.pointBeginCenter.X;

		if (!newEndPosition.Equals(pointEndCenter))
		{
			pointEndCenter = newEndPosition;
			if (joinPointsEndResults != null)
			{
				pointEndLeft = GeometricOperations.Offset(pointEndCenter, bondAngle - Math.PI / 2, GetEndWidth(element) / 2);
				pointEndRight = GeometricOperations.Offset(pointEndCenter, bondAngle + Math.PI / 2, GetEndWidth(element) / 2);
				pointEndLeft = GeometricOperations.Offset(pointEndLeft, bondAngle, -endMargin);
				pointEndRight = GeometricOperations.Offset(pointEndRight, bondAngle, -endMargin);
			}
			// The end centre moves by a negative margin along bondAngle, so the two ends move
			// toward each other.
			pointEndCenter = GeometricOperations.Offset(pointEndCenter, bondAngle, -endMargin);
		}
	}

	/// <summary>
	/// Gives the total width of all parallel lines plus the gaps between them: LineWidth × order +
	/// spacing × (order − 1). Order "1.5" counts as 2, so LineWidth 1 with spacing 18 gives 1 × 2 +
	/// 18 × 1 = 20. It uses the raw bondSpacing field, not CalculateBondSpacing.
	/// </summary>
	private double GetBondWidth(ParsedElement bond)
	{
		double result = 0;
		double auxBondOrder = Double.Parse(bondOrder);
		if (bondOrder.Equals(DoubleDashedBondOrder))
			auxBondOrder = 2;
		result = (Double.Parse(bond.GetAttribute("LineWidth")) * auxBondOrder + bondSpacing * (auxBondOrder - 1));

		return result;
	}

	/// <summary>
	/// Resets the per-element state so the processor can take the next element. doublePosition
	/// becomes -1, which is none of the position codes. bondBegin, bondEnd and bondAngle are not
	/// cleared here.
	/// </summary>
	protected override void Cleanup()
	{
		x1 = 0;
		y1 = 0;
		x2 = 0;
		y2 = 0;
		bondSpacing = 0;
		bondOrder = null;
		attachmentPointOffsetBegin = 0;
		attachmentPointOffsetEnd = 0;
		pointBeginLeft = null;
		pointBeginCenter = null;
		pointBeginRight = null;
		pointEndLeft = null;
		pointEndCenter = null;
		pointEndRight = null;
		doublePosition = -1;
		base.Cleanup();
	}

	/// <summary>
	/// Mirror of GetBeginTextClosestPoint for the end node: it uses E and EndAttach, and takes the
	/// perimeter point nearest the begin node before projecting it onto the bond line.
	/// </summary>
	protected Point GetEndTextClosestPoint()
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		ParsedElement element = Element;
		Point closestPoint = null;
		if (element.HasAttribute("B") && element.HasAttribute("E"))
		{
			ParsedElement attachedText = theEnv.GetAttachedText(Element.GetAttribute("E"));
			double anAngle = GeometricOperations.Angle(X1, Y1, X2, Y2);
			double newAngle = anAngle + Math.PI / 2;
			if (attachedText != null && attachedText.HasAttribute("P"))
			{
				attachedText = attachedText.Copy();		
				int attachmentIndex = 0;
				if (element.HasAttribute("EndAttach"))
				{
					attachmentIndex = Int32.Parse(element.GetAttribute("EndAttach"));
				}

				String textValue = attachedText.Value;
				if (textValue.Length > 0)
				{
					attachedText.Value = textValue.Substring(attachmentIndex, 1);
				}
				Point auxPoint = theEnv.RelocateText(attachedText);
				attachedText.AddAttribute("P", auxPoint.X + " " + auxPoint.Y);
				Point pointOnShape = GetClosestPoint(new Point(X1, Y1), attachedText);
				Point pointInLine = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, newAngle, 1);
				closestPoint = GeometricOperations.Intersection(pointOnShape, pointInLine, new Point(x1, y1), new Point(x2, y2));
			}
		}
		return closestPoint;
	}

	/// <summary>
	/// Moves the position left by the advances of characters taken from the end of the text,
	/// walking lines, parts and characters backwards. The count starts at the label's size and
	/// drops by one per character until it reaches the target. Target: -1 becomes the size (no
	/// shift), 0 becomes 1, and any other n becomes n + 1. Example: size 3 and index 0 give target
	/// 1, so the advances of the last two characters are subtracted (3→2→1).
	/// </summary>
	private Point RecalculatePositionWithRightAlignment(CompositeTextConfiguration attached, Point position, int attachedIndex, bool above)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;

		double x = position.X;
		double y = position.Y;

		List<TextConfiguration> linesList = new List<TextConfiguration>();
		linesList.AddRange(attached.Lines);
		// For labels aligned above, the lines are visited in reverse order, and each line step
		// moves y up instead of down.
		if (above)
			linesList.Reverse();
		if (attachedIndex == -1)
		{
			attachedIndex = attached.GetSize();
		}
		else if (attachedIndex == 0)
		{
			attachedIndex = 1;
		}
		else
		{
			attachedIndex++;
		}
		int accumulatedIndex = attached.GetSize();
		for (int lineIndex = 0; lineIndex < linesList.Count; lineIndex++)
		{
			TextConfiguration line = linesList[lineIndex];
			if (accumulatedIndex == attachedIndex)
			{
				break;
			}
			for (int partIndex = line.Parts.Count - 1; partIndex >= 0; partIndex--)
			{
				if (accumulatedIndex == attachedIndex)
				{
					break;
				}
				String part = line.Parts[partIndex];
				Font partFont = line.GetFont(partIndex.ToString());
				Color partColor = line.GetColor(partIndex.ToString());
				for (int charIndex = part.Length; charIndex > 0; charIndex--)
				{
					if (accumulatedIndex == attachedIndex)
					{
						break;
					}
					String character = part.Substring(charIndex - 1, 1);
					x -= theEnv.GetAdvance(partFont, character);
					accumulatedIndex--;
				}
			}
			// When counting down, the count is at most the target only once the target is reached.
			// A further line then still moves y by one LineHeight and resets x. A single-line
			// label never takes this step.
			if (accumulatedIndex <= attachedIndex && lineIndex < attached.Lines.Count - 1)
			{
				if (above)
				{
					y -= attached.LineHeight;
				}
				else
				{
					y += attached.LineHeight;
				}
				x = position.X;
			}
		}
		Point result = new Point(x, y);
		return result;
	}

	/// <summary>
	/// Moves the position right by the advances of the first attachedIndex characters, walking
	/// lines, parts and characters forwards; -1 becomes 0, giving no shift. Example: in a one-line
	/// label whose first character has an advance of 6, index 1 moves x right by 6.
	/// </summary>
	private Point RecalculatePositionWithLeftAlignment(CompositeTextConfiguration attached, Point position, int attachedIndex, bool above)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		double x = position.X;
		double y = position.Y;

		List<TextConfiguration> linesList = new List<TextConfiguration>();
		linesList.AddRange(attached.Lines);
		if (above)
			linesList.Reverse();
		if (attachedIndex == -1)
		{
			attachedIndex = 0;
		}
		int accumulatedIndex = 0;
		for (int lineIndex = 0; lineIndex < linesList.Count; lineIndex++)
		{
			TextConfiguration line = linesList[lineIndex];
			if (accumulatedIndex == attachedIndex)
			{
				break;
			}
			for (int partIndex = 0; partIndex < line.Parts.Count; partIndex++)
			{
				if (accumulatedIndex == attachedIndex)
				{
					break;
				}
				String part = line.Parts[partIndex];
				Font partFont = line.GetFont(partIndex.ToString());
				Color partColor = line.GetColor(partIndex.ToString());
				for (int charIndex = 0; charIndex < part.Length; charIndex++)
				{
					if (accumulatedIndex == attachedIndex)
					{
						break;
					}
					String character = part.Substring(charIndex, 1);
					x += theEnv.GetAdvance(partFont, character);
					accumulatedIndex++;
				}
			}
			// Counting up never passes a non-negative target, so after each line that has a
			// further line below it, y moves by one LineHeight and x returns to the start
			// position.
			if (accumulatedIndex <= attachedIndex && lineIndex < attached.Lines.Count - 1)
			{
				if (above)
				{
					y -= attached.LineHeight;
				}
				else
				{
					y += attached.LineHeight;
				}
				x = position.X;
			}
		}
		Point result = new Point(x, y);
		return result;
	}

	/// <summary>
	/// Starts from pointBeginCenter, so InitializeBondJoinPoints must already have set it. The
	/// point is returned unchanged when no label is attached, or when the label's justification is
	/// neither the left nor the right constant.
	/// </summary>
	protected translator.utils.Point RecalculateBeginPosition(int attachedIndex)
	{
		Point result = pointBeginCenter;
		CompositeTextConfiguration beginAttached = GetBeginAttached(Element);
		if (beginAttached != null)
		{
			bool above = (beginAttached.Alignment == TextConfiguration.theAboveAlignment);
			if (beginAttached.Justification == TextConfiguration.theLeftJustification)
			{
				result = RecalculatePositionWithLeftAlignment(beginAttached, pointBeginCenter, attachedIndex, above);
			}
			else if (beginAttached.Justification == TextConfiguration.theRightJustification)
			{
				result = RecalculatePositionWithRightAlignment(beginAttached, pointBeginCenter, attachedIndex, above);
			}
		}
		return result;
	}

	/// <summary>
	/// Same as RecalculateBeginPosition for the end label, starting from pointEndCenter.
	/// </summary>
	protected translator.utils.Point RecalculateEndPosition(int attachedIndex)
	{
		Point result = pointEndCenter;
		CompositeTextConfiguration endAttached = GetEndAttached(Element);
		if (endAttached != null)
		{
			bool above = (endAttached.Alignment == TextConfiguration.theAboveAlignment);
			if (endAttached.Justification == TextConfiguration.theLeftJustification)
			{
				result = RecalculatePositionWithLeftAlignment(endAttached, pointEndCenter, attachedIndex, above);
			}
			else if (endAttached.Justification == TextConfiguration.theRightJustification)
			{
				result = RecalculatePositionWithRightAlignment(endAttached, pointEndCenter, attachedIndex, above);
			}
		}
		return result;
	}

	/// <summary>
	/// This is the fallback cut when no label edge is hit. The point lies margin units back from
	/// end along the line when the angle is an exact multiple of π/2, and 1.5 × margin back
	/// otherwise: with margin 2, a horizontal bond ends 2 short of end and a slanted one 3 short.
	/// The test uses exact floating-point remainders, so angles merely close to an axis count as
	/// slanted.
	/// </summary>
	private Point CalculateDefaultClosestPoint(Point begin, Point end, double margin)
	{
		double angle = GeometricOperations.Angle(begin, end);
		Point closestPoint = null;
		if (angle % Math.PI == 0 || angle % (Math.PI / 2) == 0)
			closestPoint = GeometricOperations.Offset(end, angle, -margin);
		else
			closestPoint = GeometricOperations.Offset(end, angle, -(margin * 1.5));
		return closestPoint;
	}

	/// <summary>
	/// Returns the composite text configuration of the label attached to the begin node. It is null
	/// when the bond argument has no B or no label is attached. The presence check uses the
	/// argument, while the node id is read from Element; callers in this class pass Element.
	/// </summary>
	public CompositeTextConfiguration GetBeginAttached(ParsedElement bond)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		CompositeTextConfiguration beginAttached = null;
		if (bond.HasAttribute("B"))
		{
			String beginNodeId = Element.GetAttribute("B");
			ParsedElement beginAttachedElement = theEnv.GetAttachedText(beginNodeId);
			if (beginAttachedElement != null)
			{
				beginAttached = theEnv.getCompositeTextConfiguration(beginAttachedElement.Id);
			}
		}
		return beginAttached;
	}

	/// <summary>
	/// Same lookup for the label attached to the end node, keyed on E.
	/// </summary>
	public CompositeTextConfiguration GetEndAttached(ParsedElement bond)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		CompositeTextConfiguration endAttached = null;
		if (bond.HasAttribute("E"))
		{
			String endNodeId = Element.GetAttribute("E");
			ParsedElement endAttachedElement = theEnv.GetAttachedText(endNodeId);
			if (endAttachedElement != null)
			{
				endAttached = theEnv.getCompositeTextConfiguration(endAttachedElement.Id);
			}
		}
		return endAttached;
	}

	/// <summary>
	/// Gets the width of the bond at its begin point, depending on its display style.
	/// </summary>
	/// <param name="bond">The element representing the bond.</param>
	/// <returns>The width at the begin point, or 0 when the bond lacks the needed attributes.</returns>
	public static double GetBeginWidth(ParsedElement bond)
	{
		double result;
		// A missing Display, LineWidth or BoldWidth returns 0, even when the other attributes are
		// present.
		if (bond.HasAttribute("Display") && bond.HasAttribute("LineWidth") && bond.HasAttribute("BoldWidth"))
		{
			String display = bond.GetAttribute("Display");
			double lineWidth = (Double.Parse(bond.GetAttribute("LineWidth")));
			double boldWidth = (Double.Parse(bond.GetAttribute("BoldWidth")));
			// Worked example: with LineWidth 1 and BoldWidth 2, WedgeEnd gives 3 here (1.5 ×
			// BoldWidth) and WedgeBegin gives 1. GetEndWidth swaps these, so a wedge is thin at
			// the end its name gives and wide at the other.
			double hashWidth = boldWidth * 1.5;
		if (display == null)
				result = lineWidth;
			else if (display.Equals("Bold"))
				result = boldWidth;
			else if (display.Equals("WedgeBegin"))
				result = lineWidth;
			else if (display.Equals("WedgeEnd"))
				result = hashWidth;
			else if (display.Equals("WedgedHashBegin"))
				result = lineWidth;
			else if (display.Equals("WedgedHashEnd"))
				result = hashWidth;
			else if (display.Equals("Hash"))
				result = boldWidth;
			else if (display.Equals("HollowWedgeBegin"))
				result = lineWidth;
			else if (display.Equals("HollowWedgeEnd"))
				result = hashWidth;
			// A wavy bond of order 2 is drawn as two crossed thin lines, so it meets its atoms
			// with the line width; a single wavy bond is as wide as its waves.
			else if (display.Equals("Wavy") && !bond.GetAttribute("Order").Equals(DoubleBondOrder))
				result = boldWidth;
			else
				result = lineWidth;
		}
		else
			result = 0;
		return result;
	}

	/// <summary>
	/// Gets the width of the bond at its end point, depending on its display style.
	/// </summary>
	/// <param name="bond">The element representing the bond.</param>
	/// <returns>The width at the end point, or 0 when the bond lacks the needed attributes.</returns>
	public static double GetEndWidth(ParsedElement bond)
	{
		double result;
		if (bond.HasAttribute("Display") && bond.HasAttribute("LineWidth") && bond.HasAttribute("BoldWidth"))
		{
			String display = bond.GetAttribute("Display");
			double lineWidth = (Double.Parse(bond.GetAttribute("LineWidth")));
			double boldWidth = (Double.Parse(bond.GetAttribute("BoldWidth")));
			// The wedge, hashed-wedge and hollow-wedge styles give the opposite width to
			// GetBeginWidth. Bold, Hash, Wavy and all other styles give the same width at both
			// ends.
			double hashWidth = boldWidth * 1.5;
			if (display == null)
				result = lineWidth;
			else if (display.Equals("Bold"))
				result = boldWidth;
			else if (display.Equals("WedgeEnd"))
				result = lineWidth;
			else if (display.Equals("WedgeBegin"))
				result = hashWidth;
			else if (display.Equals("WedgedHashEnd"))
				result = lineWidth;
			else if (display.Equals("WedgedHashBegin"))
				result = hashWidth;
			else if (display.Equals("Hash"))
				result = boldWidth;
			else if (display.Equals("HollowWedgeEnd"))
				result = lineWidth;
			else if (display.Equals("HollowWedgeBegin"))
				result = hashWidth;
			// A wavy bond of order 2 is drawn as two crossed thin lines, so it meets its atoms
			// with the line width; a single wavy bond is as wide as its waves.
			else if (display.Equals("Wavy") && !bond.GetAttribute("Order").Equals(DoubleBondOrder))
				result = boldWidth;
			else
				result = lineWidth;
		}
		else
			result = 0;
		return result;
	}

	/// <summary>
	/// Intersects both long edges of this bond's outline with the neighbour's right edge line. When
	/// either intersection lies no farther from the neighbour's RightBegin than that edge's length,
	/// the two intersections become the new corners [right, left]. Otherwise this outline's own
	/// begin corners are returned in the same order. Callers add the pair as is at a begin and
	/// reversed at an end, keeping the polygon's point order.
	/// </summary>
	private Point[] CalculateMiteredEndPoints(GeometricLine thisBondLine, GeometricLine bondLine)
	{
		Point newBondLineBeginLeft = GeometricOperations.Intersection(thisBondLine.LeftBegin, thisBondLine.LeftEnd, bondLine.RightBegin, bondLine.RightEnd);
		Point newBondLineBeginRight = GeometricOperations.Intersection(thisBondLine.RightBegin, thisBondLine.RightEnd, bondLine.RightBegin, bondLine.RightEnd);
		double dist = GeometricOperations.Distance(bondLine.RightEnd, bondLine.RightBegin);
		double distLeft = (dist - GeometricOperations.Distance(newBondLineBeginLeft, bondLine.RightBegin)); 
		double distRight = (dist - GeometricOperations.Distance(newBondLineBeginRight, bondLine.RightBegin));
		Point[] result = new Point[2];
		if (distLeft >= 0 || distRight >= 0)
		{
			result[0] = new Point(newBondLineBeginRight.X, newBondLineBeginRight.Y);
			result[1] = new Point(newBondLineBeginLeft.X, newBondLineBeginLeft.Y);
		}
		else
		{
			result[0] = new Point(thisBondLine.RightBegin.X, thisBondLine.RightBegin.Y);
			result[1] = new Point(thisBondLine.LeftBegin.X, thisBondLine.LeftBegin.Y);
		}
		return result;

	}

	/// <summary>
	/// Returns null when the bond has no B. It uses bondAngle and the join centres, so
	/// InitializeBondJoinPoints must have run. For Left or Right, only the extra line is produced,
	/// offset one full spacing from the centre line. For Center, both lines are produced, half a
	/// spacing to either side.
	/// </summary>
	protected List<IShapeBuilderConfiguration> DoubleBondProcess()
	{
		List<IShapeBuilderConfiguration> result;
		ParsedElement bond = Element;
		if (bond.HasAttribute("B"))
		{
			result = new List<IShapeBuilderConfiguration>();
			double doublePosAngle = bondAngle + Math.PI / 2;
			double bondSpac = CalculateBondSpacing(this.BondSpacing, bondBegin.X, bondBegin.Y, bondEnd.X, bondEnd.Y);
			if (doublePosition != CenterDoublePosition)
			{
				if (doublePosition == RightDoublePosition)
				{
					// Adding π turns the +90° offset direction into −90°, so Right and Left put
					// the second line on opposite sides.
					doublePosAngle += Math.PI;
	
				}
				double beginPointX = pointBeginCenter.X;
				double beginPointY = pointBeginCenter.Y;
				double endPointX = pointEndCenter.X;
				double endPointY = pointEndCenter.Y;
				Point newBeginP = GeometricOperations.Offset(beginPointX, beginPointY, doublePosAngle, bondSpac);
				Point newEndP = GeometricOperations.Offset(endPointX, endPointY, doublePosAngle,bondSpac);
				// Each end of the offset line is trimmed where it meets a band of ±spacing around
				// a neighbouring bond at that end. When no neighbour yields an intersection
				// (null), the untrimmed end is kept.
				Point offsetPointBeginDoubleBonds = CalculateOffsetBeginDoubleBonds(newBeginP, newEndP, bondSpac);
				Point offsetPointEndDoubleBonds = CalculateOffsetEndDoubleBonds(newBeginP, newEndP, bondSpac);
				if (offsetPointBeginDoubleBonds != null)
				{
					newBeginP = offsetPointBeginDoubleBonds;
				}
				if (offsetPointEndDoubleBonds != null)
				{
					newEndP = offsetPointEndDoubleBonds;
				}
				double distance;
				distance = GeometricOperations.Distance(newBeginP.X, newBeginP.Y, newEndP.X, newEndP.Y);
				if (bond.HasAttribute("Display2"))
				{
					String display = bond.GetAttribute("Display2");
					if (display != null && display.Equals("Dash"))
					{
						Point offsetNewBeginP = GeometricOperations.Offset(newBeginP.X, newBeginP.Y, bondAngle, HashSpacing);
						Point offsetNewEndP = GeometricOperations.Offset(newEndP.X, newEndP.Y, bondAngle, -HashSpacing);
						SegmentConfiguration auxSegment = new SegmentConfiguration(newBeginP, offsetNewBeginP);
						auxSegment.StrokeWidth = LineWidth;
						result.Add(auxSegment);
						distance = distance - HashSpacing * 2 + HashSpacing;
						// A short line, for example length 5 with HashSpacing 2, gives distance 3
						// and size 0. Dividing 3 by 0 gives +∞ in double arithmetic, so the test
						// passes, size becomes 1, and no dashes are drawn between the two stubs.
						int size = (int)((distance - HashSpacing) / 2 / HashSpacing);
						if ((distance / size) * HashSpacing >= (distance - HashSpacing) / 2)
						{
							size++;
						}
						Point newBeginPoint = GeometricOperations.Offset(newBeginP.X, newBeginP.Y, bondAngle, HashSpacing / 2);
						foreach (IShapeBuilderConfiguration splineConf in CalculateDashSegment(newBeginPoint, bondAngle, distance, size))
						{
							result.Add(splineConf);
						}
						auxSegment = new SegmentConfiguration(offsetNewEndP, newEndP);
						auxSegment.StrokeWidth = LineWidth;
						result.Add(auxSegment);
					}
					else
					{
						SegmentConfiguration auxSegment = new SegmentConfiguration(newBeginP, newEndP);
						auxSegment.StrokeWidth = LineWidth;
						result.Add(auxSegment);
					}
				}
				else
				{
					SegmentConfiguration auxSegment = new SegmentConfiguration(newBeginP, newEndP);
					auxSegment.StrokeWidth = LineWidth;
					result.Add(auxSegment);
				}
			}
			else
			{
				// In the centred case, the neighbours at both ends decide whether the two lines
				// are plain segments or filled polygons mitred against those neighbours.
				ParsedElement[] beginAppendages = FindAppendages(Element, true);
				ParsedElement[] endAppendages = FindAppendages(Element, false);
				double beginPointX = pointBeginCenter.X;
				double beginPointY = pointBeginCenter.Y;
				double endPointX = pointEndCenter.X;
				double endPointY = pointEndCenter.Y;
				String display = bond.GetAttribute("Display");
				String display2 = bond.GetAttribute("Display2");
				// For order "2", or for order "1.5" whose Display2 is dashed, a dashed or solid
				// line is drawn half a spacing on the negative side of the perpendicular,
				// according to Display.
				if (Order.Equals(DoubleBondOrder) || (Order.Equals(DoubleDashedBondOrder) && bond.HasAttribute("Display2") && display2 != null && StringUtils.EqualsIgnoreCase(display2, "Dash")))
				{
					if (display != null && StringUtils.EqualsIgnoreCase(display, "Dash"))
					{
						BuildDashedBondLine(beginPointX, beginPointY, endPointX, endPointY, bondAngle, -bondSpac, result);
					}
					if (display != null && StringUtils.EqualsIgnoreCase(display, "Solid"))
					{
						BuildSolidBondLine(beginPointX, beginPointY, endPointX, endPointY, bondAngle, -bondSpac, result);
					}
				}
				// A dashed Display2 puts a dashed line half a spacing on the positive side.
				// Otherwise both sides are drawn below, as stroked segments or as mitred polygons.
				if (bond.HasAttribute("Display2") && display2 != null && StringUtils.EqualsIgnoreCase(display2, "Dash"))
				{
					BuildDashedBondLine(beginPointX, beginPointY, endPointX, endPointY, bondAngle, bondSpac, result);
				}
				else
				{
					
					double bondDis = bondSpac / 2;
					double bondDis2 = bondSpac / 2;
					double secondLineWidth;
					if (display.Equals("Bold"))
					{
						secondLineWidth = boldWidth;
						double distWidth = (boldWidth / 2 - lineWidth / 2) / 2;
						bondDis += distWidth;
						bondDis2 -= distWidth;
					}
					else
					{
						secondLineWidth = lineWidth;
					}

					// With no neighbours at either end, the two lines are plain stroked segments.
					// Otherwise each becomes a filled four-point polygon, so its ends can be
					// mitred.
					if (beginAppendages[0] == null && beginAppendages[1] == null && endAppendages[0] == null && endAppendages[1] == null)
					{
						Point beginFirstBondLine = GeometricOperations.Offset(beginPointX, beginPointY, doublePosAngle, bondDis);
						Point endFirstBondLine = GeometricOperations.Offset(endPointX, endPointY, doublePosAngle, bondDis);
						SegmentConfiguration newSegment1 = new SegmentConfiguration(beginFirstBondLine, endFirstBondLine);
						Point beginSecondBondLine = GeometricOperations.Offset(beginPointX , beginPointY, doublePosAngle, -(bondDis2));
						Point endSecondBondLine = GeometricOperations.Offset(endPointX, endPointY, doublePosAngle, -(bondDis2));
						SegmentConfiguration newSegment2 = new SegmentConfiguration(beginSecondBondLine, endSecondBondLine);
						newSegment1.StrokeWidth = LineWidth;
						newSegment2.StrokeWidth = secondLineWidth;
						result.Add(newSegment1);
						result.Add(newSegment2);
					}
					else
					{
						// foolingBond1 lies on the +90° side with lineWidth, and foolingBond2 on
						// the −90° side with the second line's width. Their outlines supply the
						// default corners wherever no mitre applies.
						GeometricLine foolingBond1 = new GeometricLine(Element.Id + "Left", GeometricOperations.Offset(new Point(beginPointX, beginPointY), 
							GeometricOperations.AddAngle(bondAngle, Math.PI / 2), bondDis), GeometricOperations.Offset(new Point(endPointX, endPointY), 
							GeometricOperations.AddAngle(bondAngle, Math.PI / 2), bondDis), lineWidth);
						GeometricLine foolingBond2 = new GeometricLine(Element.Id + "Right", GeometricOperations.Offset(new Point(beginPointX, beginPointY), 
							GeometricOperations.AddAngle(bondAngle, -Math.PI / 2), bondDis2), 
							GeometricOperations.Offset(new Point(endPointX, endPointY), GeometricOperations.AddAngle(bondAngle, -Math.PI / 2), bondDis2), 
							secondLineWidth);

						List<Point> firstPointList = new List<Point>();
						List<Point> secondPointList = new List<Point>();
						CompositeTextConfiguration beginAttached = GetBeginAttached(bond);
						CompositeTextConfiguration endAttached = GetEndAttached(bond);

						// At the begin, neighbour slot 0 mitres the +90° line and slot 1 the −90°
						// line. At the end the slots swap, because FindAppendages looks from the
						// end with the bond reversed. No mitring is done at an end that has an
						// attached label.
						if (beginAppendages[0] != null && beginAttached == null)
						{
							Line coordinates = ParseCoords(beginAppendages[0]);
							Point auxBeginPoint;
							Point auxEndPoint;
							// The neighbour's coordinates keep their stored direction when its B
							// equals this bond's B node, and are reversed otherwise.
							if (beginAppendages[0].GetAttribute("B").Equals(Element.GetAttribute("B")))
							{
								auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							else
							{
								auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							GeometricLine auxBond = new GeometricLine(beginAppendages[0].Id, auxBeginPoint, auxEndPoint, GetBeginWidth(beginAppendages[0]) , GetEndWidth(beginAppendages[0]));
							Point[] points = CalculateMiteredEndPoints(foolingBond1, auxBond);
							firstPointList.Add(points[0]);
							firstPointList.Add(points[1]);
						}
						else
						{
							firstPointList.Add(new Point(foolingBond1.RightBegin.X, foolingBond1.RightBegin.Y));
							firstPointList.Add(new Point(foolingBond1.LeftBegin.X, foolingBond1.LeftBegin.Y));
						}
						if (endAppendages[1] != null && endAttached == null)
						{
							Line coordinates = ParseCoords(endAppendages[1]);
							Point auxBeginPoint;
							Point auxEndPoint;
							if (endAppendages[1].GetAttribute("B").Equals(Element.GetAttribute("B")))
							{
								auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							else
							{
								auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							GeometricLine auxBond = new GeometricLine(endAppendages[1].Id, auxBeginPoint, auxEndPoint, GetEndWidth(endAppendages[1]), GetBeginWidth(endAppendages[1]));
							Point[] points = CalculateMiteredEndPoints(foolingBond1, auxBond);
							firstPointList.Add(points[1]);
							firstPointList.Add(points[0]);
						}
						else
						{
							firstPointList.Add(new Point(foolingBond1.LeftEnd.X, foolingBond1.LeftEnd.Y));
							firstPointList.Add(new Point(foolingBond1.RightEnd.X, foolingBond1.RightEnd.Y));
						}
						if (beginAppendages[1] != null && beginAttached == null)
						{
							Line coordinates = ParseCoords(beginAppendages[1]);
							Point auxBeginPoint;
							Point auxEndPoint;
							if (beginAppendages[1].GetAttribute("B").Equals(Element.GetAttribute("B")))
							{
								auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							else
							{
								auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							GeometricLine auxBond = new GeometricLine(beginAppendages[1].Id, auxEndPoint, auxBeginPoint, GetEndWidth(beginAppendages[1]), GetBeginWidth(beginAppendages[1]));
							Point[] points = CalculateMiteredEndPoints(foolingBond2, auxBond);
							secondPointList.Add(points[0]);
							secondPointList.Add(points[1]);
						}
						else
						{
							secondPointList.Add(new Point(foolingBond2.RightBegin.X, foolingBond2.RightBegin.Y));
							secondPointList.Add(new Point(foolingBond2.LeftBegin.X, foolingBond2.LeftBegin.Y));
						}
						if (endAppendages[0] != null && endAttached == null)
						{
							Line coordinates = ParseCoords(endAppendages[0]);
							Point auxBeginPoint;
							Point auxEndPoint;
							if (endAppendages[0].GetAttribute("B").Equals(Element.GetAttribute("B")))
							{
								auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							else
							{
								auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
								auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
							}
							GeometricLine auxBond = new GeometricLine(endAppendages[0].Id, auxEndPoint, auxBeginPoint, GetBeginWidth(endAppendages[0]), GetEndWidth(endAppendages[0]));
							Point[] points = CalculateMiteredEndPoints(foolingBond2, auxBond);
							secondPointList.Add(points[1]);
							secondPointList.Add(points[0]);
						}
						else
						{
							secondPointList.Add(new Point(foolingBond2.LeftEnd.X, foolingBond2.LeftEnd.Y));
							secondPointList.Add(new Point(foolingBond2.RightEnd.X, foolingBond2.RightEnd.Y));
						}
						// Each line becomes a filled spline built from its four corner points,
						// painted in the processor's Color.
						SplineConfiguration firstSegment = new SplineConfiguration(firstPointList, true);
						firstSegment.IsFill = true;
						firstSegment.Color = Color;
						result.Add(firstSegment);
						SplineConfiguration secondSegment = new SplineConfiguration(secondPointList, true);
						secondSegment.IsFill = true;
						secondSegment.Color = Color;
						result.Add(secondSegment);
					}
				}
			}
		}
		else
			result = null;
		return result;
	}

	/// <summary>
	/// Draws the same dash layout as the off-centre branch of DoubleBondProcess, on a line shifted
	/// offset/2 perpendicular to originalAngle. Solid stubs HashSpacing long sit at both ends, with
	/// CalculateDashSegment marks between them. A negative offset shifts the line to the other
	/// side.
	/// </summary>
	private void BuildDashedBondLine(double newX1, double newY1, double newX2, double newY2, double originalAngle, double offset, List<IShapeBuilderConfiguration> result)
	{
		double doublePosAngle = originalAngle + Math.PI / 2;	
		Point newBeginDoubleBond = GeometricOperations.Offset(newX1, newY1, doublePosAngle, offset / 2);
		Point newEndDoubleBond = GeometricOperations.Offset(newX2, newY2, doublePosAngle, offset / 2);
		double distance2 = GeometricOperations.Distance(newBeginDoubleBond.X, newBeginDoubleBond.Y, newEndDoubleBond.X, newEndDoubleBond.Y);
		Point offsetNewBeginDoubleBond = GeometricOperations.Offset(newBeginDoubleBond.X, newBeginDoubleBond.Y, originalAngle, HashSpacing);
		Point offsetNewEndDoubleBond = GeometricOperations.Offset(newEndDoubleBond.X, newEndDoubleBond.Y, originalAngle, -HashSpacing);
		SegmentConfiguration auxSegment = new SegmentConfiguration(newBeginDoubleBond, offsetNewBeginDoubleBond);
		auxSegment.StrokeWidth = lineWidth;
		result.Add(auxSegment);
		distance2 = distance2 - HashSpacing * 2 + HashSpacing;
		int size = (int)((distance2 - HashSpacing) / 2 / HashSpacing);
		if ((distance2 / size) * HashSpacing >= (distance2 - HashSpacing) / 2)
			size++;
		Point newBeginPoint = GeometricOperations.Offset(newBeginDoubleBond.X, newBeginDoubleBond.Y, originalAngle, HashSpacing / 2);
		foreach (IShapeBuilderConfiguration splineConf in CalculateDashSegment(newBeginPoint, originalAngle, distance2, size))
		{
			result.Add(splineConf);
		}
		auxSegment = new SegmentConfiguration(offsetNewEndDoubleBond, newEndDoubleBond);
		auxSegment.StrokeWidth = lineWidth;
		result.Add(auxSegment);
		
	}

	/// <summary>
	/// Adds one stroked segment, lineWidth wide, shifted offset/2 perpendicular to originalAngle; a
	/// negative offset puts it on the other side.
	/// </summary>
	private void BuildSolidBondLine(double newX1, double newY1, double newX2, double newY2, double originalAngle, double offset, List<IShapeBuilderConfiguration> result)
	{
		double doublePosAngle = originalAngle + Math.PI / 2;	
		Point newBeginDoubleBond = GeometricOperations.Offset(newX1, newY1, doublePosAngle, offset / 2);
		Point newEndDoubleBond = GeometricOperations.Offset(newX2, newY2, doublePosAngle, offset / 2);
		SegmentConfiguration auxSegment = new SegmentConfiguration(newBeginDoubleBond, newEndDoubleBond);
		auxSegment.StrokeWidth = lineWidth;
		result.Add(auxSegment);
	}

	/// <summary>
	/// Adds only the two outer lines, one full spacing to either side of the centre line; the
	/// centre line is not among the returned configurations. Unlike DoubleBondProcess, it does not
	/// check B and does not trim ends against neighbours.
	/// </summary>
	protected List<IShapeBuilderConfiguration> TripleBondProcess()
	{
		List<IShapeBuilderConfiguration> result = new List<IShapeBuilderConfiguration>();
		double doublePosAngle = bondAngle + Math.PI / 2;
		double bondSpac = CalculateBondSpacing(this.BondSpacing, bondBegin.X, bondBegin.Y, bondEnd.X, bondEnd.Y);
		double beginPointX = pointBeginCenter.X;
		double beginPointY = pointBeginCenter.Y;
		double endPointX = pointEndCenter.X;
		double endPointY = pointEndCenter.Y;
		Point beginCenterOffset = GeometricOperations.Offset(beginPointX, beginPointY, doublePosAngle, bondSpac);
		Point endCenterOffset = GeometricOperations.Offset(endPointX, endPointY, doublePosAngle, bondSpac);
		SegmentConfiguration firstSegment = new SegmentConfiguration(beginCenterOffset, endCenterOffset);
		firstSegment.StrokeWidth = LineWidth;
		result.Add(firstSegment);
		Point topBeginMargin = GeometricOperations.Offset(beginPointX, beginPointY, doublePosAngle + Math.PI, bondSpac);
		Point topEndMargin = GeometricOperations.Offset(endPointX, endPointY, doublePosAngle + Math.PI, bondSpac);
		SegmentConfiguration thirdSegment = new SegmentConfiguration(topBeginMargin, topEndMargin);
		thirdSegment.StrokeWidth = LineWidth;
		result.Add(thirdSegment);
		return result;
	}

	/// <summary>
	/// Runs two passes, the second with the offset direction turned by π. Each pass adds lines at
	/// half a spacing and one and a half spacings out, so with spacing 4 the lines sit at ±2 and ±6
	/// from the centre line.
	/// </summary>
	protected List<IShapeBuilderConfiguration> QuadrupleBondProcess()
	{
		List<IShapeBuilderConfiguration> result = new List<IShapeBuilderConfiguration>();
		double doublePosAngle = bondAngle + Math.PI / 2;
		double bondSpac = CalculateBondSpacing(this.BondSpacing, bondBegin.X, bondBegin.Y, bondEnd.X, bondEnd.Y);
		for	(int i = 0; i < 2; i++)
		{
			Point auxBeginPoint = GeometricOperations.Offset(pointBeginCenter.X, pointBeginCenter.Y, doublePosAngle, bondSpac / 2);
			Point auxEndPoint = GeometricOperations.Offset(pointEndCenter.X, pointEndCenter.Y, doublePosAngle, bondSpac / 2);
			SegmentConfiguration firstSegment = new SegmentConfiguration(auxBeginPoint, auxEndPoint);
			firstSegment.StrokeWidth = LineWidth;
			result.Add(firstSegment);
			Point topBeginMargin = GeometricOperations.Offset(auxBeginPoint.X, auxBeginPoint.Y, doublePosAngle, bondSpac);
			Point topEndMargin = GeometricOperations.Offset(auxEndPoint.X, auxEndPoint.Y, doublePosAngle, bondSpac);
			SegmentConfiguration segment = new SegmentConfiguration(topBeginMargin, topEndMargin);
			segment.StrokeWidth = LineWidth;
			result.Add(segment);
			doublePosAngle = doublePosAngle + Math.PI;
		}
		return result;
	}

	/// <summary>
	/// Returns how far the overlap gap must move along this bond when the crossing bond is a double
	/// bond. The amount is half the environment's overlap width: positive for Right, negative for
	/// Left, and 0 for Center. The sign flips when a probe point lies nearer this bond's end than
	/// its begin; the probe is pushed off the intersection, perpendicular to the crossing bond, by
	/// half the difference of its distances to the two nodes.
	/// </summary>
	protected double CalculateDoublePositionOffset(ParsedElement crossBond, ParsedElement bond)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		double result = 0;
		Point auxBeginPoint = ParseCoords(bond).Begin;
		Point auxEndPoint = ParseCoords(bond).End;
		Point auxCrossBeginPoint = ParseCoords(crossBond).Begin;
		Point auxCrossEndPoint = ParseCoords(crossBond).End;
		Point intersectionPoint = GeometricOperations.Intersection(auxBeginPoint, auxEndPoint, auxCrossBeginPoint, auxCrossEndPoint);
		double distToEnd = GeometricOperations.Distance(intersectionPoint, auxEndPoint);
		double distToBegin = GeometricOperations.Distance(intersectionPoint, auxBeginPoint);
		// Example: an intersection 3 from the begin node and 7 from the end node pushes the probe
		// 2 units off the crossing bond.
		double offset = Math.Abs(distToBegin - distToEnd) / 2;
		Point pointInCrossBond = GeometricOperations.Offset(intersectionPoint, ParseCoords(crossBond).Angle + Math.PI / 2, offset);
		distToEnd = GeometricOperations.Distance(pointInCrossBond, auxEndPoint);
		distToBegin = GeometricOperations.Distance(pointInCrossBond, auxBeginPoint);
		double diference = 1;
		if (distToBegin > distToEnd)
		{
			diference = -1;
		}
		// The position is computed for the crossing bond, so that bond's own DoublePosition
		// attribute or its neighbourhood decides the sign. Example: Right with an overlap width of
		// 4 gives 2, or −2 when the probe is nearer the end.
		if (CalculateDoublePosition(crossBond) == RightDoublePosition)
		{
			result = theEnv.CalculateOverlapBondWidth(crossBond, LineWidth) / 2;
		}
		else if (CalculateDoublePosition(crossBond) == LeftDoublePosition)
		{
			result = -theEnv.CalculateOverlapBondWidth(crossBond, LineWidth) / 2;
		}
		result *= diference;
		return result;
	}

	/// <summary>
	/// Takes the six overlap join points the environment stores for the crossing bond and shifts
	/// them along this bond by CalculateDoublePositionOffset. It then widens the two diagonals by
	/// half LineWidth and returns six lines: both diagonals, then left-to-centre at begin and end,
	/// then right-to-centre at begin and end.
	/// </summary>
	protected List<Line> CreateOverlapLines(ParsedElement crossBond)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		List<Line> result = new List<Line>();
		
		Point leftBondJoinPointBegin;
		Point centerBondJoinPointBegin;
		Point rightBondJoinPointBegin;
		Point leftBondJoinPointEnd;
		Point centerBondJoinPointEnd;
		Point rightBondJoinPointEnd;
		
		leftBondJoinPointBegin = new Point(theEnv.GetOverlapJoinPointLeft1(crossBond.Id));
		centerBondJoinPointBegin = new Point(theEnv.GetOverlapJoinPointCenter1(crossBond.Id));
		rightBondJoinPointBegin = new Point(theEnv.GetOverlapJoinPointRight1(crossBond.Id));
		leftBondJoinPointEnd = new Point(theEnv.GetOverlapJoinPointLeft2(crossBond.Id));
		centerBondJoinPointEnd = new Point(theEnv.GetOverlapJoinPointCenter2(crossBond.Id));
		rightBondJoinPointEnd = new Point(theEnv.GetOverlapJoinPointRight2(crossBond.Id));

		double doublePositionOffset = CalculateDoublePositionOffset(crossBond, Element);
		leftBondJoinPointBegin = GeometricOperations.Offset(leftBondJoinPointBegin, bondAngle, doublePositionOffset);
		centerBondJoinPointBegin = GeometricOperations.Offset(centerBondJoinPointBegin, bondAngle, doublePositionOffset);
		rightBondJoinPointBegin = GeometricOperations.Offset(rightBondJoinPointBegin, bondAngle, doublePositionOffset);
		leftBondJoinPointEnd = GeometricOperations.Offset(leftBondJoinPointEnd, bondAngle, doublePositionOffset);
		centerBondJoinPointEnd = GeometricOperations.Offset(centerBondJoinPointEnd, bondAngle, doublePositionOffset);
		rightBondJoinPointEnd = GeometricOperations.Offset(rightBondJoinPointEnd, bondAngle, doublePositionOffset);

		double auxAngle = GeometricOperations.Angle(leftBondJoinPointBegin, rightBondJoinPointEnd);
		// The direction from left-begin to right-end is the reference: left-begin and right-end
		// move +90° from it, while right-begin and left-end move −90°.
		leftBondJoinPointBegin = GeometricOperations.Offset(leftBondJoinPointBegin, auxAngle + Math.PI / 2, LineWidth / 2);
		rightBondJoinPointEnd = GeometricOperations.Offset(rightBondJoinPointEnd, auxAngle + Math.PI / 2, LineWidth / 2);
		rightBondJoinPointBegin = GeometricOperations.Offset(rightBondJoinPointBegin, auxAngle - Math.PI / 2, LineWidth / 2);
		leftBondJoinPointEnd = GeometricOperations.Offset(leftBondJoinPointEnd, auxAngle - Math.PI / 2, LineWidth / 2);
		Line leftLine = new Line(leftBondJoinPointBegin, rightBondJoinPointEnd);
		Line rightLine = new Line(rightBondJoinPointBegin, leftBondJoinPointEnd);
		Line leftToCenterBeginLine = new Line(leftBondJoinPointBegin, centerBondJoinPointBegin);
		Line rightToCenterBeginLine = new Line(rightBondJoinPointBegin, centerBondJoinPointBegin);
		Line leftToCenterEndLine = new Line(leftBondJoinPointEnd, centerBondJoinPointEnd);
		Line rightToCenterEndLine = new Line(rightBondJoinPointEnd, centerBondJoinPointEnd);
		result.Add(leftLine);
		result.Add(rightLine);
		result.Add(leftToCenterBeginLine);
		result.Add(leftToCenterEndLine);
		result.Add(rightToCenterBeginLine);
		result.Add(rightToCenterEndLine);
		return result;
	}

	/// <summary>
	/// Scans the perimeter points of the area the environment builds from the text element and
	/// keeps the one nearest beginPoint. The test is a strict &lt;, so on ties the first point
	/// found wins.
	/// </summary>
	protected translator.utils.Point GetClosestPoint(Point beginPoint, ParsedElement textElement)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		double closestDistance = double.MaxValue;
		Point closestPoint = null;    
		foreach (Point endPoint in theEnv.GetPerimeterOfShape(theEnv.CreateAreaFromText(textElement)))
		{
			double distance = GeometricOperations.Distance(beginPoint.X, beginPoint.Y, endPoint.X, endPoint.Y);
			if (distance < closestDistance)
			{
				closestDistance = distance;
				closestPoint = endPoint;                    
			}
		}
		return new Point(closestPoint);
	}

	/// <summary>
	/// Intersects the bond outline with the label's composite-text area, both scaled by
	/// BoundsScale, and cuts bondLine with the bounding box of that overlap, keeping the hit
	/// nearest bondLine.Begin. With no hit, CalculateDefaultClosestPoint supplies the point. If the
	/// result lies within margin of bondLine.End, the box is recomputed from the whole label bounds
	/// rather than the exact text area, and it is used when the bond reaches it.
	/// </summary>
	protected Point GetClosestPoint(System.Drawing.Region bondArea, CompositeTextConfiguration text, Line bondLine, double margin)
	{
		CDXMLEnvironment theEnv = (CDXMLEnvironment)(object) Environment;
		// A temporary Control supplies the Graphics that Region.GetBounds and Region.IsEmpty take.
		// Both objects are disposed before the method returns.
		Control control = new Control();
		System.Drawing.Graphics graphics = control.CreateGraphics();
		graphics.PageUnit = GraphicsUnit.Pixel;
		System.Drawing.Region auxRegion = bondArea.Clone();
		System.Drawing.Drawing2D.Matrix bondRegionScaleMatrix = new System.Drawing.Drawing2D.Matrix();
		bondRegionScaleMatrix.Scale(BoundsScale, BoundsScale);
		auxRegion.Transform(bondRegionScaleMatrix);
		System.Drawing.Region textRegion = theEnv.CreateAreaFromCompositeText(text);
		textRegion.Transform(bondRegionScaleMatrix);
		auxRegion.Intersect(textRegion);
		// These bounds are in scaled units until IntersectBondWithBound divides them by
		// BoundsScale.
		System.Drawing.RectangleF auxBounds = auxRegion.GetBounds(graphics);
		Point ClosestPoint = IntersectBondWithBound(auxBounds, bondLine);
		if (ClosestPoint == null)
		{
			ClosestPoint = CalculateDefaultClosestPoint(bondLine.Begin, bondLine.End, margin);
		}
		double dist = GeometricOperations.Distance(ClosestPoint, bondLine.End);
		if (dist <= margin)
		{
			auxRegion = bondArea.Clone();
			bondRegionScaleMatrix = new System.Drawing.Drawing2D.Matrix();
			bondRegionScaleMatrix.Scale(BoundsScale, BoundsScale);
			auxRegion.Transform(bondRegionScaleMatrix);
			// textRegion was already scaled in the first pass, so its bounds here match the
			// freshly scaled bond region.
			auxRegion.Intersect(textRegion.GetBounds(graphics));
			if (!auxRegion.IsEmpty(graphics))
			{
				ClosestPoint = IntersectBondWithBound(auxRegion.GetBounds(graphics), bondLine);
			}
		}
		graphics.Dispose();
		control.Dispose();
		return ClosestPoint;
	}

	/// <summary>
	/// Divides the box by BoundsScale to get back to drawing units and builds its four edges. It
	/// returns the edge intersection nearest bondLine.Begin, or null when RealIntersection finds
	/// none.
	/// </summary>
	private translator.utils.Point IntersectBondWithBound(System.Drawing.RectangleF bounds, Line bondLine)
	{
		Point closestPoint = null;
		List<Line> auxLines = new List<Line>();
		PointF auxDownRight;
		PointF auxUpLeft;
		auxDownRight = new PointF(bounds.Right / BoundsScale, bounds.Bottom / BoundsScale);
		auxUpLeft = new PointF(bounds.Left / BoundsScale, bounds.Top / BoundsScale);
		
		auxLines.Add(new Line(new Point(auxUpLeft.X, auxUpLeft.Y), new Point(auxDownRight.X, auxUpLeft.Y)));
		auxLines.Add(new Line(new Point(auxDownRight.X, auxUpLeft.Y), new Point(auxDownRight.X, auxDownRight.Y)));
		auxLines.Add(new Line(new Point(auxDownRight.X, auxDownRight.Y), new Point(auxUpLeft.X, auxDownRight.Y)));
		auxLines.Add(new Line(new Point(auxUpLeft.X, auxDownRight.Y), new Point(auxUpLeft.X, auxUpLeft.Y)));
		double distance = double.MaxValue;
		foreach (Line auxLine in auxLines)
		{
			Point auxIntersection = GeometricOperations.RealIntersection(auxLine.Begin, auxLine.End, bondLine.Begin, bondLine.End);
			if (auxIntersection != null)
			{
				double auxDistance = GeometricOperations.Distance(bondLine.Begin, auxIntersection);
				if (auxDistance < distance)
				{
					distance = auxDistance;
					closestPoint = auxIntersection;
				}			
			}
		}
		return closestPoint;
	}

	/// <summary>
	/// size is a count of intervals: a mark is built at i × distance/size for i = 1 … size − 1,
	/// each HashSpacing long along angle and lineWidth wide across it. Size 0 or 1 therefore yields
	/// no marks. Example: distance 12 and size 4 give marks centred 3, 6 and 9 from newBeginPoint.
	/// Corners go 2, 5, 6, 3, so each quad outline does not cross itself.
	/// </summary>
	protected List<SplineConfiguration> CalculateDashSegment(Point newBeginPoint, double angle, double distance, int size)
	{
		List<SplineConfiguration> result = new List<SplineConfiguration>();
		double dist = distance / size;
		double normalAngle = angle + Math.PI / 2;
		for (int i = 1; i < size; i++)
		{
			Point point = GeometricOperations.Offset(newBeginPoint.X, newBeginPoint.Y, angle, dist * i - HashSpacing/2);
			Point point2 = GeometricOperations.Offset(point, normalAngle, (lineWidth / 2));
			Point point3 = GeometricOperations.Offset(point, normalAngle, -(lineWidth / 2));
			Point point4 = GeometricOperations.Offset(newBeginPoint.X, newBeginPoint.Y, angle, dist * i + HashSpacing / 2);
			Point point5 = GeometricOperations.Offset(point4, normalAngle, (lineWidth / 2));
			Point point6 = GeometricOperations.Offset(point4, normalAngle, -(lineWidth / 2));
			List<Point> auxPoints = new List<Point>();
			auxPoints.Add(point2);
			auxPoints.Add(point5);
			auxPoints.Add(point6);
			auxPoints.Add(point3);
			result.Add(new SplineConfiguration(auxPoints, true));
		}
		return result;
	}

	/// <summary>
	/// The parameters shadow the fields of the same names. A negative bondSpacing is an absolute
	/// distance; otherwise it is a percentage of the given length, floored at 2.5 × lineWidth.
	/// Example: 18 on a bond 30 long gives 5.4, and −4 gives 4. Zero falls into the percentage case
	/// and yields the floor. Bold display then adds half the width difference: BoldWidth 2 with
	/// LineWidth 1 adds 0.5.
	/// </summary>
	protected double CalculateBondSpacing(double bondSpacing, double x1, double y1, double x2, double y2)
	{
		double result;
		double distance = GeometricOperations.Distance(x1, y1, x2, y2);
		if (bondSpacing < 0)
		{
			result = Math.Abs(bondSpacing);
		}
		else
		{
			result = (distance * bondSpacing / 100);
			result = Math.Max(result, lineWidth * 5 / 2);
		}
		ParsedElement bond = Element;
		if (bond.HasAttribute("Display"))
		{
			String display = bond.GetAttribute("Display");
			if (display.Equals("Bold"))
				result += boldWidth / 2 - lineWidth / 2;
		}
		return (result);

	}

	/// <summary>
	/// Uses the element's own environment to look up the coordinate strings of nodes B and E and
	/// parses them into a Line. Returns null when either attribute is missing.
	/// </summary>
	public static Line ParseCoords(ParsedElement bond)
	{
		Line result;
		if (bond.HasAttribute("B") && bond.HasAttribute("E"))
		{
			String beginNodeId = bond.GetAttribute("B");
			String endNodeId = bond.GetAttribute("E");
			Point beginCoords = CDXMLProcessor<E>.ParseCoords(((CDXMLEnvironment) bond.Environment).GetCoords(beginNodeId), null);
			Point endCoords = CDXMLProcessor<E>.ParseCoords(((CDXMLEnvironment) bond.Environment).GetCoords(endNodeId), null);
			result = new Line(beginCoords, endCoords);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// An explicit DoublePosition attribute wins, and an unrecognised value leaves Right.
	/// Otherwise, an allene node at either end gives Center, and the remaining cases are decided
	/// from the neighbouring bonds on the two sides of this bond.
	/// </summary>
	public static int CalculateDoublePosition(ParsedElement bond)
	{
		int result = RightDoublePosition;
		if (bond.HasAttribute("DoublePosition"))
		{
			String auxPosition = bond.GetAttribute("DoublePosition");
			if (auxPosition != null)
			{
				if (auxPosition.Equals("Right"))
				{
					result = RightDoublePosition;
				}
				else if (auxPosition.Equals("Left"))
				{
					result = LeftDoublePosition;
				}
				else if (auxPosition.Equals("Center"))
				{
					result = CenterDoublePosition;
				}
			}
		}
		else
		{
			CDXMLEnvironment theEnv = (CDXMLEnvironment) bond.Environment;
			List<ParsedElement> atBegin = theEnv.FindBeginJoinedBonds(bond);
			List<ParsedElement> atEnd = theEnv.FindEndJoinedBonds(bond);
			String beginNode = bond.GetAttribute("B");
			String endNode = bond.GetAttribute("E");
			if (theEnv.IsAllene(beginNode) || theEnv.IsAllene(endNode))
			{
				result = CenterDoublePosition;
			}
			else
			{
				ParsedElement[] beginAppendages = FindAppendages(bond, true);
				ParsedElement[] endAppendages = FindAppendages(bond, false);
				// beginWeight counts neighbours on one side of the bond and endWeight those on the
				// other. Slot 0 at the begin and slot 1 at the end face the same side, because
				// FindAppendages searches from the end with the bond reversed. Example: a single
				// neighbour in begin slot 0 makes the weights 1 to 0, so the result is Left.
				int beginWeight = 0;
				int endWeight = 0;
				if (beginAppendages[0] != null)
					beginWeight++;
				if (beginAppendages[1] != null)
					endWeight++;
				if (endAppendages[0] != null)
					endWeight++;
				if (endAppendages[1] != null)
					beginWeight++;
				// With all four slots filled, the far nodes of the two sides are compared. Fewer
				// double bonds on the beginWeight side gives Right, and more gives Left. A tie is
				// broken by joined-bond counts: more on the beginWeight side gives Left, otherwise
				// Right.
				if (beginAppendages[0] != null && beginAppendages[1] != null && endAppendages[0] != null && endAppendages[1] != null) 
				{
					// Each far node is the neighbour's B, unless B is the shared node, in which
					// case it is E.
					String otherBeginNode = beginAppendages[0].GetAttribute("B");
					if (otherBeginNode.Equals(beginNode))
						otherBeginNode = beginAppendages[0].GetAttribute("E");
					String otherEndNode = endAppendages[1].GetAttribute("B");
					if (otherEndNode.Equals(endNode))
						otherEndNode = endAppendages[1].GetAttribute("E");
					String auxOtherBeginNode = beginAppendages[1].GetAttribute("B");
					if (auxOtherBeginNode.Equals(beginNode))
						auxOtherBeginNode = beginAppendages[1].GetAttribute("E");
					String auxOtherEndNode = endAppendages[0].GetAttribute("B");
					if (auxOtherEndNode.Equals(endNode))
						auxOtherEndNode = endAppendages[0].GetAttribute("E");
					if (theEnv.CountDoubleBonds(otherBeginNode) + theEnv.CountDoubleBonds(otherEndNode) < theEnv.CountDoubleBonds(auxOtherBeginNode) + theEnv.CountDoubleBonds(auxOtherEndNode))
					{
						result = RightDoublePosition;
					}
					else if (theEnv.CountDoubleBonds(otherBeginNode) + theEnv.CountDoubleBonds(otherEndNode) > theEnv.CountDoubleBonds(auxOtherBeginNode) + theEnv.CountDoubleBonds(auxOtherEndNode))
					{
						result = LeftDoublePosition;
					}
					else
					{
						if (theEnv.GetJoinedBonds(otherBeginNode).Count + theEnv.GetJoinedBonds(otherEndNode).Count > theEnv.GetJoinedBonds(auxOtherBeginNode).Count + theEnv.GetJoinedBonds(auxOtherEndNode).Count)
						{
							result = LeftDoublePosition;
						}
						else
						{
							result = RightDoublePosition;
						}
					}
					
				}
				else
				{
					if (beginWeight > endWeight)
					{
						result = LeftDoublePosition;
					}
					else if (beginWeight < endWeight)
					{
						result = RightDoublePosition;
					}
					else
					{
						String display = null;
						String display2 = null;
						if (bond.HasAttribute("Display"))
						{
							display = bond.GetAttribute("Display");	
						}
						if (bond.HasAttribute("Display2"))
						{
							display2 = bond.GetAttribute("Display2");
						}
						// Both flags hold when each end has either both slots or neither slot
						// filled, and at least one end has none. With the flags set, a dashed
						// Display gives Center, and so does a non-dashed Display2 together with a
						// Display other than Bold. Otherwise, slot 1 filled at both ends with slot
						// 0 empty gives Right, and anything else gives Left.
						bool auxDiff1 = (beginAppendages[0] == null) == (beginAppendages[1] == null) && (endAppendages[0] == null) == (endAppendages[1] == null) && (beginAppendages[0] == null || endAppendages[0] == null);
						bool auxDiff2 = (beginAppendages[0] == null) == (beginAppendages[1] == null) && (endAppendages[0] == null) == (endAppendages[1] == null) && (beginAppendages[0] == null || endAppendages[0] == null);
						if (auxDiff1 && display != null && display.Equals("Dash"))
						{
							result = CenterDoublePosition;
						}
						else if (auxDiff2 && display2 != null && !display2.Equals("Dash") && display != null && !display.Equals("Bold"))
						{
							result = CenterDoublePosition;
						}
						else if (beginAppendages[1] != null && endAppendages[1] != null && beginAppendages[0] == null && endAppendages[0] == null)
						{
							result = RightDoublePosition;
						}
						else
						{
							result = LeftDoublePosition;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns two slots for the bonds joined at one end: [0] holds the side where Orientation is
	/// not positive, and [1] the side where it is. Each slot keeps the neighbour with the largest
	/// cosine inside (COSINE_THRESHOLD_OUT, COSINE_THRESHOLD_IN]. The result is null when B or E is
	/// missing. It is two empty slots when that end has an attach index and the joined list has
	/// more than one entry. Callers index the array directly.
	/// </summary>
	public static ParsedElement[] FindAppendages(ParsedElement bond, bool begin)
	{
		ParsedElement[] result;
 		if (bond.HasAttribute("B") && bond.HasAttribute("E"))
		{
			CDXMLEnvironment theEnv = (CDXMLEnvironment) bond.Environment;
			List<ParsedElement> elementList;
			if (begin) 
				elementList = theEnv.FindBeginJoinedBonds(bond);
			else
				elementList = theEnv.FindEndJoinedBonds(bond);
	    	String sourceNode = begin ? bond.GetAttribute("B") : bond.GetAttribute("E");
			Line line = ParseCoords(bond);
			// startCoords is the node at the searched end and endCoords the other node, so a
			// search from the end runs along the reversed bond.
			Point startCoords = begin ? new Point(line.Begin.X, line.Begin.Y) : new Point(line.End.X, line.End.Y);
			Point endCoords = begin ? new Point(line.End.X, line.End.Y) : new Point(line.Begin.X, line.Begin.Y);
			double lessCosLeft = COSINE_THRESHOLD_OUT;
			double lessCosRight = COSINE_THRESHOLD_OUT;
			result = new ParsedElement[2];
			if ((bond.HasAttribute("BeginAttach") && begin && elementList.Count > 1) || (bond.HasAttribute("EndAttach") && !begin && elementList.Count > 1))
			{
				return result;
			}
			foreach (ParsedElement element in elementList)
			{
				if (element == bond)
					continue;
				line = ParseCoords(element);
				Point nextEndCoords = null;
				// The neighbour's far end is its E when its B is the shared node, and its B
				// otherwise.
				if (element.GetAttribute("B").Equals(sourceNode))
				{
					nextEndCoords = new Point(line.End.X, line.End.Y);
				}
				else
				{
					nextEndCoords = new Point(line.Begin.X, line.Begin.Y);
				}
				double cos = GeometricOperations.Cosine(nextEndCoords.X, nextEndCoords.Y, startCoords.X, startCoords.Y, endCoords.X, endCoords.Y);
				double sign = GeometricOperations.Orientation(endCoords.X, endCoords.Y, startCoords.X, startCoords.Y, nextEndCoords.X, nextEndCoords.Y);
				
				if (sign > 0)
				{
					// The comparison with the running best is strict and starts at
					// COSINE_THRESHOLD_OUT. A cosine equal to that threshold or to the current
					// best therefore does not replace it.
					if (cos > lessCosLeft && cos <= COSINE_THRESHOLD_IN)
					{                        
						result[1] = element;
						lessCosLeft = cos;
					}
				}
				else
				{
					if (cos > lessCosRight && cos <= COSINE_THRESHOLD_IN)
					{
						result[0] = element;
						lessCosRight = cos;
					}
				}
			}
		}
		else
		{
			result = null;
		}
		return result;
    }

	/// <summary>
	/// Trims at the begin side by delegating with begin set to true.
	/// </summary>
	protected Point CalculateOffsetBeginDoubleBonds(Point doubleBondBegin, Point doubleBondEnd, double offset)
	{
		return CalculateOffsetBeginDoubleBonds(doubleBondBegin, doubleBondEnd, offset, true);
	}

	/// <summary>
	/// For each neighbour at the chosen end, the lines parallel to it at ±offset are intersected
	/// with doubleBondBegin–doubleBondEnd. Slot 1's result replaces slot 0's whenever it finds one,
	/// and null means no trimming. The flag only selects which end's neighbours are searched;
	/// distances are always measured to doubleBondEnd.
	/// </summary>
	protected Point CalculateOffsetBeginDoubleBonds(Point doubleBondBegin, Point doubleBondEnd, double offset, bool begin)
	{
		Point resultPoint = null;
		ParsedElement[] appendages = FindAppendages(Element, begin);
		Line coordinates;
		if (appendages[0] != null)
		{
			coordinates = ParseCoords(appendages[0]);
			Point auxBeginPoint;
			Point auxEndPoint;
			if (appendages[0].GetAttribute("B").Equals(Element.GetAttribute("B")))
			{
				auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			else
			{
				auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			double lineAngle = GeometricOperations.Angle(auxBeginPoint, auxEndPoint);
			double triStraightAngle = lineAngle + Math.PI / 2;
			// Both sides of the neighbour are tried, so its stored direction only decides which
			// band edge is called "one side".
			Point oneSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, -offset);
			Point oneSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, -offset);
			Point anotherSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, offset);
			Point anotherSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, offset);
			Point pointPA = GeometricOperations.RealIntersection(oneSideFirstBond, oneSideSecondBond, doubleBondBegin, doubleBondEnd);
			Point pointPB = GeometricOperations.RealIntersection(anotherSideFirstBond, anotherSideSecondBond, doubleBondBegin, doubleBondEnd);
			double distDoubleBondEnd1 = double.MaxValue;
			double distDoubleBondEnd2 = double.MaxValue;
			if (pointPA != null)
				distDoubleBondEnd1 = GeometricOperations.Distance(pointPA, doubleBondEnd);
			if (pointPB != null)
				distDoubleBondEnd2 = GeometricOperations.Distance(pointPB, doubleBondEnd);
			// Keeping the hit nearer the far end keeps the shorter line, which stops at the first
			// band edge it meets. Equal distances, including two misses at MaxValue, leave the
			// result unchanged.
			if (distDoubleBondEnd1 < distDoubleBondEnd2)
				resultPoint = pointPA;
			else if (distDoubleBondEnd1 > distDoubleBondEnd2)
				resultPoint = pointPB;
		}

		if (appendages[1] != null)
		{
			coordinates = ParseCoords(appendages[1]);
			Point auxBeginPoint;
			Point auxEndPoint;
			if (appendages[1].GetAttribute("B").Equals(Element.GetAttribute("B")))
			{
				auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			else
			{
				auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			double lineAngle = GeometricOperations.Angle(auxBeginPoint, auxEndPoint);
			double triStraightAngle = lineAngle + Math.PI / 2;
			Point oneSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, -offset);
			Point oneSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, -offset);
			Point anotherSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, offset);
			Point anotherSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, offset);
			Point pointPA = GeometricOperations.RealIntersection(oneSideFirstBond, oneSideSecondBond, doubleBondBegin, doubleBondEnd);
			Point pointPB = GeometricOperations.RealIntersection(anotherSideFirstBond, anotherSideSecondBond, doubleBondBegin, doubleBondEnd);
			double distDoubleBondEnd1 = double.MaxValue;
			double distDoubleBondEnd2 = double.MaxValue;
			if (pointPA != null)
				distDoubleBondEnd1 = GeometricOperations.Distance(pointPA, doubleBondEnd);
			if (pointPB != null)
				distDoubleBondEnd2 = GeometricOperations.Distance(pointPB, doubleBondEnd);

			if (distDoubleBondEnd1 < distDoubleBondEnd2)
				resultPoint = pointPA;
			else if (distDoubleBondEnd1 > distDoubleBondEnd2)
				resultPoint = pointPB;
		}
		return resultPoint;
	}

	/// <summary>
	/// Same as the begin version, but searches the end neighbours and keeps the intersection nearer
	/// doubleBondBegin, so the line's end is pulled back.
	/// </summary>
	protected Point CalculateOffsetEndDoubleBonds(Point doubleBondBegin, Point doubleBondEnd, double offset)
	{
		Point resultPoint = null;
		bool begin = false;
		ParsedElement[] appendages = FindAppendages(Element, begin);
		Line coordinates;
		if (appendages[0] != null)
		{
			coordinates = (ParseCoords(appendages[0]));
			Point auxBeginPoint;
			Point auxEndPoint;
			if (appendages[0].GetAttribute("B").Equals(Element.GetAttribute("B")))
			{
				auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			else
			{
				auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			double lineAngle = GeometricOperations.Angle(auxBeginPoint, auxEndPoint);
			double triStraightAngle = lineAngle + Math.PI / 2;
			Point oneSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, -offset);
			Point oneSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, -offset);
			Point anotherSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, offset);
			Point anotherSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, offset);
			Point pointPA = GeometricOperations.RealIntersection(oneSideFirstBond, oneSideSecondBond, doubleBondBegin, doubleBondEnd);
			Point pointPB = GeometricOperations.RealIntersection(anotherSideFirstBond, anotherSideSecondBond, doubleBondBegin, doubleBondEnd);
			double distDoubleBondEnd1 = double.MaxValue;
			double distDoubleBondEnd2 = double.MaxValue;
			if (pointPA != null)
				distDoubleBondEnd1 = GeometricOperations.Distance(pointPA, doubleBondBegin);
			if (pointPB != null)
				distDoubleBondEnd2 = GeometricOperations.Distance(pointPB, doubleBondBegin);
			if (distDoubleBondEnd1 < distDoubleBondEnd2)
				resultPoint = pointPA;
			else if (distDoubleBondEnd1 > distDoubleBondEnd2)
				resultPoint = pointPB;
		}



		if (appendages[1] != null)
		{
			coordinates = (ParseCoords(appendages[1]));
			Point auxBeginPoint;
			Point auxEndPoint;
			if (appendages[1].GetAttribute("B").Equals(Element.GetAttribute("B")))
			{
				auxBeginPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxEndPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			else
			{
				auxEndPoint = new Point(coordinates.Begin.X, coordinates.Begin.Y);
				auxBeginPoint = new Point(coordinates.End.X, coordinates.End.Y);
			}
			double lineAngle = GeometricOperations.Angle(auxBeginPoint, auxEndPoint);
			double triStraightAngle = lineAngle + Math.PI /2;
			Point oneSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, -offset);
			Point oneSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, -offset);
			Point anotherSideFirstBond = GeometricOperations.Offset(auxBeginPoint, triStraightAngle, offset);
			Point anotherSideSecondBond = GeometricOperations.Offset(auxEndPoint, triStraightAngle, offset);
			Point pointPA = GeometricOperations.RealIntersection(oneSideFirstBond, oneSideSecondBond, doubleBondBegin, doubleBondEnd);
			Point pointPB = GeometricOperations.RealIntersection(anotherSideFirstBond, anotherSideSecondBond, doubleBondBegin, doubleBondEnd);
			double distDoubleBondEnd1 = double.MaxValue;
			double distDoubleBondEnd2 = double.MaxValue;
			if (pointPA != null)
				distDoubleBondEnd1 = GeometricOperations.Distance(pointPA, doubleBondBegin);
			if (pointPB != null)
				distDoubleBondEnd2 = GeometricOperations.Distance(pointPB, doubleBondBegin);
			if (distDoubleBondEnd1 < distDoubleBondEnd2)
				resultPoint = pointPA;
			else if (distDoubleBondEnd1 > distDoubleBondEnd2)
				resultPoint = pointPB;
		}
		return resultPoint;
	}

	/// <summary>
	/// Cuts each crossing bond's overlap area out of every part region in place, so the caller's
	/// regions are modified. It then turns each region into one composite configuration, in part
	/// order.
	/// </summary>
	protected List<IShapeBuilderConfiguration> CrossBondProcess(List<System.Drawing.Region> bondPartsArea, List<ParsedElement> crossBonds)
	{
		List<IShapeBuilderConfiguration> result = new List<IShapeBuilderConfiguration>();
		foreach (ParsedElement crossBond in crossBonds)
		{
			if (crossBond.HasAttribute("B"))
			{
				System.Drawing.Region overlapArea = CreateOverlapAreaRegion(crossBond);
				foreach (System.Drawing.Region regions in bondPartsArea)
				{
					regions.Exclude(overlapArea);
				}
			}
			else
			{
				result = null;
			}
		}
		foreach (System.Drawing.Region auxArea in bondPartsArea)
		{
			result.Add(CreateConfigurationFromRegion(auxArea));
		}
		return result;
	}

	/// <summary>
	/// Returns bondArea itself with the overlap excluded, so the caller's region changes too. It
	/// returns null when the crossing bond has no B.
	/// </summary>
	protected System.Drawing.Region CrossBondProcess(System.Drawing.Region bondArea, ParsedElement crossBond)
	{
		System.Drawing.Region result = new System.Drawing.Region();
		if (crossBond.HasAttribute("B"))
		{
			result = bondArea;
			System.Drawing.Region overlapArea = CreateOverlapAreaRegion(crossBond);
			result.Exclude(overlapArea);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Converts the region to a path and splits its points into spline polygons. Each point whose
	/// type byte equals 129 ends the current polygon and is itself left out. Points after the last
	/// such marker are not emitted, and an empty path gives a composite with no parts.
	/// </summary>
	protected CompositeShapeConfiguration CreateConfigurationFromRegion(System.Drawing.Region bondRegion)
	{
		RegionToGraphicsPath RegionToGraphicPath = new RegionToGraphicsPath(bondRegion);
		System.Drawing.Drawing2D.GraphicsPath auxPath = RegionToGraphicPath.GetGraphicsPath();
		List<IShapeBuilderConfiguration> segmentSplineList = new List<IShapeBuilderConfiguration>();
		List<Point> auxPointList = new List<Point>();
		int closeFigurePath = 129;
		if (auxPath.PointCount > 0)
		{
			int size = auxPath.PathPoints.Length;
			PointF[] auxPathPoints = auxPath.PathPoints;
			byte[] auxPathPointsTypes = auxPath.PathTypes;
			for (int i = 0; i < size; i++)
			{
				if (auxPathPointsTypes[i] == closeFigurePath)
				{
					SplineConfiguration spline = new SplineConfiguration(auxPointList, true);
					segmentSplineList.Add(spline);
					auxPointList = new List<Point>();
				}
				else
				{
					auxPointList.Add(new Point(auxPathPoints[i].X, auxPathPoints[i].Y));
				}
			}
		}
		CompositeShapeConfiguration result = new CompositeShapeConfiguration("Bond's parts", segmentSplineList);
		return result;
	}

	/// <summary>
	/// Chains the points in order as line segments starting from the first point. A single point
	/// adds no line, and an empty list leaves the path empty before it is closed.
	/// </summary>
	protected System.Drawing.Drawing2D.GraphicsPath CreateGraphicsPath(List<Point> points)
	{
		System.Drawing.Drawing2D.GraphicsPath result = new System.Drawing.Drawing2D.GraphicsPath();
		bool firstPoint = true;
		bool secondPoint = true;
		PointF firstPointF = new PointF();
		foreach (Point point in points)
		{
			if (firstPoint)
			{
				firstPointF = new PointF((float)point.X, (float)point.Y);
				firstPoint = false;
			}
			else
			{
				if (secondPoint)
				{
					result.AddLine(firstPointF, new PointF((float)point.X, (float)point.Y));
					secondPoint = false;
				}
				else
				{
					result.AddLine(result.GetLastPoint(), new PointF((float)point.X, (float)point.Y));
				}
			}
		}
		// The path outlines an area, so it is closed: a region of an open figure is empty
		// where GDI+ is libgdiplus.
		result.CloseFigure();
		return result;
	}

	/// <summary>
	/// Uses the same six shifted overlap join points as CreateOverlapLines, without the
	/// half-LineWidth widening.
	/// </summary>
	protected System.Drawing.Region CreateOverlapAreaRegion(ParsedElement crossBond)
	{
		List<Point> listOfPoints = new List<Point>();
		Point leftBondJoinPointBegin = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointLeft1(crossBond.Id));
		Point centerBondJoinPointBegin = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointCenter1(crossBond.Id));
		Point rightBondJoinPointBegin = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointRight1(crossBond.Id));
		Point leftBondJoinPointEnd = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointLeft2(crossBond.Id));
		Point centerBondJoinPointEnd = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointCenter2(crossBond.Id));
		Point rightBondJoinPointEnd = new Point(((CDXMLEnvironment)(object) Environment).GetOverlapJoinPointRight2(crossBond.Id));
		double doublePositionOffset = CalculateDoublePositionOffset(crossBond, Element);
		leftBondJoinPointBegin = GeometricOperations.Offset(leftBondJoinPointBegin, bondAngle, doublePositionOffset);
		centerBondJoinPointBegin = GeometricOperations.Offset(centerBondJoinPointBegin, bondAngle, doublePositionOffset);
		rightBondJoinPointBegin = GeometricOperations.Offset(rightBondJoinPointBegin, bondAngle, doublePositionOffset);
		leftBondJoinPointEnd = GeometricOperations.Offset(leftBondJoinPointEnd, bondAngle, doublePositionOffset);
		centerBondJoinPointEnd = GeometricOperations.Offset(centerBondJoinPointEnd, bondAngle, doublePositionOffset);
		rightBondJoinPointEnd = GeometricOperations.Offset(rightBondJoinPointEnd, bondAngle, doublePositionOffset);
		listOfPoints.Add(leftBondJoinPointBegin);
		listOfPoints.Add(centerBondJoinPointBegin);
		listOfPoints.Add(rightBondJoinPointBegin);
		listOfPoints.Add(leftBondJoinPointEnd);
		listOfPoints.Add(centerBondJoinPointEnd);
		listOfPoints.Add(rightBondJoinPointEnd);
		// The six points are chained into a single path in the listed order, closed into a polygon.
		System.Drawing.Drawing2D.GraphicsPath resultPath = CreateGraphicsPath(listOfPoints);
		return new System.Drawing.Region(resultPath);
	}

	/// <summary>
	/// Unions the region of each configuration into the first one, so Union modifies that first
	/// region, which is also the object returned. An empty list returns null.
	/// </summary>
	protected System.Drawing.Region CreateBondRegionFromConfigurations(List<IShapeBuilderConfiguration> configurations)
	{
		System.Drawing.Region result = null;
		foreach (IShapeBuilderConfiguration configuration in configurations)
		{
			System.Drawing.Region region = CreateBondRegionFromConfigurations(configuration);
			if (result == null)
			{
				result = region;
			}
			else
			{
				result.Union(region);
			}
		}
		return result;
	}

	/// <summary>
	/// Segments become stroke-width rectangles, splines become the closed path through their
	/// segments, and composites recurse into their parts. Any other configuration type gives null.
	/// </summary>
	protected System.Drawing.Region CreateBondRegionFromConfigurations(IShapeBuilderConfiguration configuration)
	{
		System.Drawing.Region result = null;
		if (configuration is SegmentConfiguration)
		{
			SegmentConfiguration segment = (SegmentConfiguration) configuration;
			result = CreateRegionFromSegment(segment);
		}
		else if (configuration is SplineConfiguration)
		{
			SplineConfiguration spline = (SplineConfiguration) configuration;
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			bool first = true;
			foreach (SegmentConfiguration auxSegment in spline.Segments)
			{
				if (auxSegment is ArcConfiguration)
				{
					if (result == null)
					{
						result = new System.Drawing.Region(CreateRegionFromSegment(auxSegment).GetRegionData());
					}
					else
					{
						result.Union(CreateRegionFromSegment(auxSegment));
					}
				}
				else
				{
					// The first non-arc segment contributes both of its endpoints, and each later
					// one only its end point, so the spline is treated as one connected chain.
					if (first)
					{
						path.AddLine((float)auxSegment.BeginPoint.X, (float)auxSegment.BeginPoint.Y, (float)auxSegment.EndPoint.X, (float)auxSegment.EndPoint.Y);
						first = false;
					}
					else
					{
						path.AddLine(path.GetLastPoint(), new PointF((float)auxSegment.EndPoint.X, (float)auxSegment.EndPoint.Y));
					}
				}
			}
			// The region built from this closed path is what the spline branch returns.
			path.CloseFigure();
			result = new System.Drawing.Region(path);
		}
		else if (configuration is CompositeShapeConfiguration)
		{
			CompositeShapeConfiguration compositeShape = (CompositeShapeConfiguration) configuration;
			result = CreateBondRegionFromConfigurations(compositeShape.Configurations);
		}
		return result;
	}

	/// <summary>
	/// Builds a rectangle StrokeWidth wide centred on the segment. The corners go begin-left,
	/// begin-right, end-right, end-left, so the outline does not cross itself. A segment 10 long
	/// with StrokeWidth 2 gives a 10 by 2 rectangle.
	/// </summary>
	private System.Drawing.Region CreateRegionFromSegment(SegmentConfiguration segment)
	{
		double angle = GeometricOperations.Angle(segment.BeginPoint, segment.EndPoint);
		Point beginLeft = GeometricOperations.Offset(segment.BeginPoint, angle + Math.PI / 2, segment.StrokeWidth / 2);
		Point beginRight = GeometricOperations.Offset(segment.BeginPoint, angle - Math.PI / 2, segment.StrokeWidth / 2);
		Point endLeft = GeometricOperations.Offset(segment.EndPoint, angle + Math.PI / 2, segment.StrokeWidth / 2);
		Point endRight = GeometricOperations.Offset(segment.EndPoint, angle - Math.PI / 2, segment.StrokeWidth / 2);
		List<Point> auxPointList = new List<Point>();
		auxPointList.Add(new Point(beginLeft.X, beginLeft.Y));
		auxPointList.Add(new Point(beginRight.X, beginRight.Y));
		auxPointList.Add(new Point(endRight.X, endRight.Y));
		auxPointList.Add(new Point(endLeft.X, endLeft.Y));
		System.Drawing.Drawing2D.GraphicsPath result = CreateGraphicsPath(auxPointList);
		return new System.Drawing.Region(result);
	}

	/// <summary>
	/// For each end with a positioned label, this finds the label point nearest the opposite node
	/// using only the attached character. It then intersects the bond region with a quadrilateral
	/// 200 wide, running from 100 units beyond that point to offset units past it toward the bond.
	/// The begin cut is applied before the end cut on the same region, so the final result carries
	/// both. Returns the input when neither label has P, and null when B or E is missing.
	/// </summary>
	protected IShapeBuilderConfiguration SubtractTextShape(IShapeBuilderConfiguration bondConfiguration)
	{
		ParsedElement bond = Element;      
		IShapeBuilderConfiguration resultConfiguration;

		CDXMLEnvironment envBond = (CDXMLEnvironment)(object) Environment;
		// The label lookup goes through Environment, while RelocateText is called on
		// myEnvironment; both are cast to CDXMLEnvironment.
		CDXMLEnvironment tempTheEnv = (CDXMLEnvironment)(object) myEnvironment;

		if (bond.HasAttribute("B") && bond.HasAttribute("E"))
		{
			ParsedElement beginAttached = envBond.GetAttachedText(Element.GetAttribute("B"));
			ParsedElement endAttached = envBond.GetAttachedText(Element.GetAttribute("E"));
			System.Drawing.Region bondRegion = CreateBondRegionFromConfigurations(bondConfiguration);
			double angle = GeometricOperations.Angle(X1, Y1, X2, Y2);
			// Example: LineWidth 1 and MarginWidth 2 give an offset of 1 / 2 + 2 / 2 = 1.5.
			double offset = envBond.LineWidth / 2 + envBond.MarginWidth / 2;
			if (beginAttached != null && beginAttached.HasAttribute("P"))
			{
				int attachmentIndex = 0;
				if (bond.HasAttribute("BeginAttach"))
				{
					attachmentIndex = Int32.Parse(bond.GetAttribute("BeginAttach"));
				}

				// The shared label element is edited in place: its value is cut to the attached
				// character and P is replaced by the relocated position. Both are restored right
				// after GetClosestPoint.
				String textValue = beginAttached.Value;
				if (textValue.Length > 0)
				{
					beginAttached.Value = textValue.Substring(attachmentIndex, 1);
				}
					
				String oldCoords = beginAttached.GetAttribute("P");
				
				Point auxPoint = tempTheEnv.RelocateText(beginAttached);
				beginAttached.AddAttribute("P", auxPoint.X + " " + auxPoint.Y);
				Point pointOnShape = GetClosestPoint(new Point(X2, Y2), beginAttached);
				beginAttached.AddAttribute("P", oldCoords);
				beginAttached.Value = textValue;
				Point pointInLine = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, angle, offset);
				Point beginRecalculatedCut = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, angle, -100);
				Point beginPointWidthMargin = GeometricOperations.Offset(pointInLine.X, pointInLine.Y, angle + Math.PI / 2, 100);
				Point beginNegativePointWidthMargin = GeometricOperations.Offset(pointInLine.X, pointInLine.Y, angle - Math.PI / 2, 100);
				Point beginRecalculatedCutWidthMargin = GeometricOperations.Offset(beginRecalculatedCut.X, beginRecalculatedCut.Y, angle + Math.PI / 2, 100);
				Point beginRecalculatedCutNegativeWidthMargin = GeometricOperations.Offset(beginRecalculatedCut.X, beginRecalculatedCut.Y, angle - Math.PI / 2, 100);
				System.Drawing.Drawing2D.GraphicsPath auxRegion = new System.Drawing.Drawing2D.GraphicsPath();
				auxRegion.StartFigure();
				// The two AddLine calls give four corners. GraphicsPath joins the second line to
				// the first, and CloseFigure adds the last side.
				auxRegion.AddLine((float)beginRecalculatedCutWidthMargin.X, (float)beginRecalculatedCutWidthMargin.Y, (float)beginPointWidthMargin.X, (float)beginPointWidthMargin.Y);
				auxRegion.AddLine((float)beginNegativePointWidthMargin.X, (float)beginNegativePointWidthMargin.Y, (float)beginRecalculatedCutNegativeWidthMargin.X, (float)beginRecalculatedCutNegativeWidthMargin.Y);
				auxRegion.CloseFigure();
				bondRegion.Intersect(auxRegion);
				resultConfiguration = CreateConfigurationFromRegion(bondRegion);
			}
			else
			{
				resultConfiguration = bondConfiguration;
			}
			
			if (endAttached != null && endAttached.HasAttribute("P"))
			{
				int attachmentIndex2 = 0;
				if (bond.HasAttribute("EndAttach"))
				{
					attachmentIndex2 = Int32.Parse(bond.GetAttribute("EndAttach"));
				}

				String textValue = endAttached.Value;
				if (textValue.Length > 0)
				{
					endAttached.Value = textValue.Substring(attachmentIndex2, 1);
				}
				String oldCoords = endAttached.GetAttribute("P");

				Point auxPoint = tempTheEnv.RelocateText(endAttached);
				endAttached.AddAttribute("P", auxPoint.X + " " + auxPoint.Y);
				// Mirrors the begin cut: the end label's point is the one nearest the begin node,
				// and the band runs from offset units before it to 100 units beyond it.
				Point pointOnShape = GetClosestPoint(new Point(X1, Y1), endAttached);
				endAttached.AddAttribute("P", oldCoords);
				endAttached.Value = textValue;
				Point pointInLine = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, angle, -offset);
				Point endRecalculatedCut = GeometricOperations.Offset(pointOnShape.X, pointOnShape.Y, angle, 100);
				Point endPointWidtMargin = GeometricOperations.Offset(pointInLine.X, pointInLine.Y, angle + Math.PI / 2, 100);
				Point endNegativePointWidthMargin = GeometricOperations.Offset(pointInLine.X, pointInLine.Y, angle - Math.PI / 2, 100);
				Point endRecalculatedCutWidthMargin = GeometricOperations.Offset(endRecalculatedCut.X, endRecalculatedCut.Y, angle + Math.PI / 2, 100);
				Point endRecalculatedCutNegativeWidthMargin = GeometricOperations.Offset(endRecalculatedCut.X, endRecalculatedCut.Y, angle - Math.PI / 2, 100);
				System.Drawing.Drawing2D.GraphicsPath auxRegion = new System.Drawing.Drawing2D.GraphicsPath();
				auxRegion.StartFigure();
				auxRegion.AddLine((float)endRecalculatedCutWidthMargin.X, (float)endRecalculatedCutWidthMargin.Y, (float)endPointWidtMargin.X, (float)endPointWidtMargin.Y);
				auxRegion.AddLine((float)endNegativePointWidthMargin.X, (float)endNegativePointWidthMargin.Y, (float)endRecalculatedCutNegativeWidthMargin.X, (float)endRecalculatedCutNegativeWidthMargin.Y);
				auxRegion.CloseFigure();
				bondRegion.Intersect(auxRegion);
				resultConfiguration = CreateConfigurationFromRegion(bondRegion);
			}
		}
		else
			resultConfiguration = null;
		return resultConfiguration;
	}
}
}
