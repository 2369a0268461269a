/*
 * Builds the filled outline for a double bond drawn as two crossing strokes. Process runs only
 * when the element has E, B and Display attributes. It first refines the end caps in
 * InitializeBondJoinPoints. It then draws either two crossed segments centred on the bond, or two
 * diagonal bands between the bond and a parallel offset line. Crossing bonds listed by the
 * environment are cut out through a region round-trip, and the result is stored as a filled
 * composite.
 */
namespace translator.processors.cdxml
{
    using System;
    using System.Collections.Generic;
    using utils;
    using translator.cdxml;
    using translator.graphics.shapes.builders.configurations;

    public class DoubleEitherBondProcessor<E> : BondProcessor<E> where E : translator.Environment
    {
        public DoubleEitherBondProcessor() { }

        protected override void Process()
        {
            IShapeBuilderConfiguration cmpConfiguration = null;
            ParsedElement element = Element;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            // If any of the three attributes is missing, ResultingConfiguration is left untouched.
            if (element.HasAttribute("E") && element.HasAttribute("B") && element.HasAttribute("Display"))
            {
                this.InitializeBondJoinPoints();
                List<IShapeBuilderConfiguration> configList = new List<IShapeBuilderConfiguration>();
                double doubleBondWidth = CalculateBondSpacing(this.BondSpacing, this.pointBeginCenter.X, this.pointBeginCenter.Y, this.pointEndCenter.X, this.pointEndCenter.Y);
                double angle = Math.PI / 2.0;
                // Position 2 is the centred case: the corners lie half the spacing to either side
                // at each end. Joining begin-left to end-right and begin-right to end-left makes
                // the two segments cross at the middle of the bond.
                if (this.doublePosition == 2)
                {
                    translator.utils.Point point1 = GeometricOperations.Offset(this.pointBeginCenter.X, this.pointBeginCenter.Y, this.bondAngle + angle, doubleBondWidth / 2);
                    translator.utils.Point point2 = GeometricOperations.Offset(this.pointBeginCenter.X, this.pointBeginCenter.Y, this.bondAngle - angle, doubleBondWidth / 2);
                    translator.utils.Point point3 = GeometricOperations.Offset(this.pointEndCenter.X, this.pointEndCenter.Y, this.bondAngle + angle, doubleBondWidth / 2);
                    translator.utils.Point point4 = GeometricOperations.Offset(this.pointEndCenter.X, this.pointEndCenter.Y, this.bondAngle - angle, doubleBondWidth / 2);

                    SegmentConfiguration config1 = new SegmentConfiguration(point1, point4) { StrokeWidth = this.LineWidth };
                    SegmentConfiguration config2 = new SegmentConfiguration(point2, point3) { StrokeWidth = this.LineWidth };
                    configList.Add(config1);
                    configList.Add(config2);
                }
                else
                {
                    // Any other position puts the partner line a full spacing away. Position 0
                    // negates the 90-degree turn, so the partner line lies on the other side.
                    if (this.doublePosition == 0)
                    {
                        angle *= -1;
                    }
                    translator.utils.Point pointBegin = GeometricOperations.Offset(this.pointBeginCenter.X, this.pointBeginCenter.Y, this.bondAngle + angle, doubleBondWidth);
                    translator.utils.Point pointEnd = GeometricOperations.Offset(this.pointEndCenter.X, this.pointEndCenter.Y, this.bondAngle + angle, doubleBondWidth);
                    List<ParsedElement> beginJoinedBonds = environment.FindBeginJoinedBonds(element);
                    List<ParsedElement> endJoinedBonds = environment.FindEndJoinedBonds(element);
                    translator.utils.Point offsetPointBegin = this.CalculateOffsetBeginDoubleBonds(pointBegin, pointEnd, doubleBondWidth, true);
                    translator.utils.Point offsetPointEnd = this.CalculateOffsetBeginDoubleBonds(pointBegin, pointEnd, doubleBondWidth, false);
                    // The adjusted point from CalculateOffsetBeginDoubleBonds is used only when it
                    // is not null and more than one bond joins at that end.
                    if (offsetPointBegin != null && beginJoinedBonds.Count > 1)
                        pointBegin = offsetPointBegin;
                    if (offsetPointEnd != null && endJoinedBonds.Count > 1)
                        pointEnd = offsetPointEnd;
                    // Each call gives a short cross line at one end of the partner line,
                    // perpendicular to the direction from the opposite main-bond end, so each band
                    // is cut square to its own direction.
                    Line beginLine = this.CalculatePointWidth(this.pointEndCenter.X, this.pointEndCenter.Y, pointBegin.X, pointBegin.Y);
                    Line endLine = this.CalculatePointWidth(this.pointBeginCenter.X, this.pointBeginCenter.Y, pointEnd.X, pointEnd.Y);
                    // The first band runs from the main bond's begin cap (left, centre, right) to
                    // the cross line at the partner's end. The second runs from the main end cap
                    // to the partner's begin, so the two bands cross.
                    List<translator.utils.Point> points1 = new List<translator.utils.Point>();
                    points1.Add(this.pointBeginLeft);
                    points1.Add(this.pointBeginCenter);
                    points1.Add(this.pointBeginRight);
                    points1.Add(new translator.utils.Point(endLine.Begin.X, endLine.Begin.Y));
                    points1.Add(new translator.utils.Point(endLine.End.X, endLine.End.Y));
                    configList.Add(new SplineConfiguration(points1, true));

                    List<translator.utils.Point> points2 = new List<translator.utils.Point>();
                    points2.Add(this.pointEndLeft);
                    points2.Add(this.pointEndCenter);
                    points2.Add(this.pointEndRight);
                    points2.Add(new translator.utils.Point(beginLine.Begin.X, beginLine.Begin.Y));
                    points2.Add(new translator.utils.Point(beginLine.End.X, beginLine.End.Y));
                    configList.Add(new SplineConfiguration(points2, true));
                }
                // The composite is named by the Display attribute. After any crossing cut, it is
                // set to fill with Color at the element's z-order.
                cmpConfiguration = new CompositeShapeConfiguration(element.GetAttribute("Display"), configList);
                // Each crossing bond is removed from the region in turn, and the region is then
                // turned back into a configuration. A null list skips this round-trip.
                List<ParsedElement> crossings = environment.GetCrossBonds(element.Id);
                if (crossings != null)
                {
                    System.Drawing.Region region = CreateBondRegionFromConfigurations(cmpConfiguration);
                    foreach (ParsedElement crossing in crossings)
                    {
                        region = CrossBondProcess(region, crossing);
                    }
                    cmpConfiguration = CreateConfigurationFromRegion(region);
                }
                ((CompositeShapeConfiguration)cmpConfiguration).IsFill = true;
                ((CompositeShapeConfiguration)cmpConfiguration).Color = Color;
                ((CompositeShapeConfiguration)cmpConfiguration).ZOrder = element.ZOrder;
                ResultingConfiguration = cmpConfiguration;
            }
        }

        /// <summary>
        /// Declared without override, so it hides the base method. Process calls it through this,
        /// so this version runs, and it calls the base version first.
        /// </summary>
        protected void InitializeBondJoinPoints()
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            base.InitializeBondJoinPoints();
            ParsedElement element = Element;
            JoinPointResult beginPointResult = environment.GetBondJoinPointBeginResults(element.Id);
            JoinPointResult endPointResult = environment.GetBondJoinPointEndResults(element.Id);
            // Caps are rebuilt only where the base moved the centre point off the raw bond end and
            // the environment holds a join result for that end. The new caps are points half the
            // line width either side of the centre.
            if (!bondBegin.Equals(pointBeginCenter))
            {
                if (beginPointResult != null)
                {
                    this.pointBeginLeft = GeometricOperations.Offset(this.pointBeginCenter, this.bondAngle + (Math.PI / 2.0), this.LineWidth / 2);
                    this.pointBeginRight = GeometricOperations.Offset(this.pointBeginCenter, this.bondAngle - (Math.PI / 2.0), this.LineWidth / 2);
                }
            }
            if (!bondEnd.Equals(pointEndCenter))
            {
                if (endPointResult != null)
                {
                    // The end cap uses the opposite turn signs from the begin cap, so left and
                    // right are taken facing back along the bond.
                    this.pointEndLeft = GeometricOperations.Offset(this.pointEndCenter, this.bondAngle - (Math.PI / 2.0), this.LineWidth / 2);
                    this.pointEndRight = GeometricOperations.Offset(this.pointEndCenter, this.bondAngle + (Math.PI / 2.0), this.LineWidth / 2);
                }
            }
        }

        /// <summary>
        /// Returns a segment through (endX, endY), perpendicular to the direction from begin to
        /// end, reaching half of the environment's LineWidth to each side. With LineWidth 2, the
        /// two points lie 1 unit off the end and 2 units apart.
        /// </summary>
        private Line CalculatePointWidth(double beginX, double beginY, double endX, double endY)
        {
            double angle = GeometricOperations.Angle(beginX, beginY, endX, endY);
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            translator.utils.Point pointBegin = GeometricOperations.Offset(endX, endY, angle - (Math.PI / 2.0), environment.LineWidth / 2);
            translator.utils.Point pointEnd = GeometricOperations.Offset(endX, endY, angle + (Math.PI / 2.0), environment.LineWidth / 2);
            return new Line(pointBegin, pointEnd);
        }
    }
}
