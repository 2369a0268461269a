using System;
using System.Collections.Generic;
using System.Linq;
using translator;
using translator.graphics;
using System.Drawing;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using translator.cdxml;
using translator.graphics.shapes.builders;
using System.Drawing.Drawing2D;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Manages solid bonds.
    /// </summary>
    public class SolidBondProcessor<E> : BondProcessor<E> where E : translator.Environment
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public SolidBondProcessor() : base() { }

        private static double WEDGED_WIDTH_PROPORTION = 1.5;

        /// <summary>
        /// Degrees per radian, used to turn the Math.Atan2 result in GetBondBridgedPoints into
        /// degrees.
        /// </summary>
        private static double theDEGperRAD = 180.0 / Math.PI;
        /// <summary>
        /// Factor for the staggered test in Process: a staggered outline is drawn only when the
        /// bond is longer than √2 times the environment's bond length.
        /// </summary>
        private static double theSQRT2 = Math.Sqrt(2);
        /// <summary>
        /// Angle in degrees whose sine sets how far the bridged corner points sit from their
        /// shifted centres; sin 45° ≈ 0.707, so the distance is about 1.414 times half the begin
        /// width.
        /// </summary>
        private static double rectangleAngle = 45;
        /// <summary>
        /// Modulus for the near-horizontal test in GetBondBridgedPoints. |angle| % 175 is below 10
        /// only for |angle| under 10° or from 175° to 180°.
        /// </summary>
        private static double littleAngle = 175;

        /// <summary>
        /// Initializes the projection of the coordinates of each endpoint of a bond.
        /// </summary>
        protected override void InitializeBondJoinPoints()
        {
            // The base projection runs first, and RecalculateBondJoinPoints runs after it. The
            // point helpers below read the join-point fields, so Process calls this before it
            // builds any shape.
            base.InitializeBondJoinPoints();
            RecalculateBondJoinPoints();
        }

        #region Process_Method

        /// <summary>
        /// Process a solid bond.
        /// </summary>
        protected override void Process()
        {

            // Stays null, and so does ResultingConfiguration, unless the bond has all three of the
            // E, B and Display attributes.
            IShapeBuilderConfiguration theConfiguration = null;
            List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();

            ParsedElement bond = this.Element;
            // A generic type parameter cannot be cast straight to CDXMLEnvironment, so the cast
            // goes through object. It throws InvalidCastException if the environment is of another
            // type.
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)this.Environment;

            if (bond.HasAttribute("E") &&
                bond.HasAttribute("B") &&
                bond.HasAttribute("Display"))
            {

                // Sets the join-point fields that GetBondLinearPoints and the other outline
                // helpers read further down.
                this.InitializeBondJoinPoints();

                #region Test_If_Is_Touching_Paper

                // A non-null begin join-point result selects the full-outline branch. A null
                // result selects the branch below, which draws only plain segments and the
                // multiple-bond shapes.
                if (environment.GetBondJoinPointBeginResults(bond.Id) != null)
                {

                    List<translator.utils.Point> mainShape = new List<translator.utils.Point>();
                    
                    // B and E hold atom ids; GetCoords maps each id to that atom's coordinate
                    // string, which is then parsed into a point.
                    translator.utils.Point pointBegin = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("B")), null);
                    translator.utils.Point pointEnd = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("E")), null);

                    // The bond's own coordinates give its length. This is compared with the
                    // atom-to-atom vector in the staggered test.
                    translator.utils.Line bPointsBond = BondProcessor<E>.ParseCoords(bond);
                    double distanceBond = GeometricOperations.Distance(bPointsBond.Begin, bPointsBond.End);

                    // Vector from the end atom to the begin atom. Its Y part is the vertical
                    // extent used in the staggered test.
                    Vector aux = new Vector(pointBegin.Substract(pointEnd));

                    // If Connectivity is missing or matches none of the three cases below,
                    // mainShape stays an empty list.
                    string connectivity = string.Empty;
                    if (bond.HasAttribute("Connectivity"))
                    {
                        connectivity = bond.GetAttribute("Connectivity");
                    }
                    if (connectivity.Equals("Unspecified"))
                    {

                        mainShape = this.GetBondLinearPoints();

                    }
                    else
                    {

                        if (connectivity.Equals("Bridged"))
                        {

                            mainShape = this.GetBondBridgedPoints(bond);

                        }
                        else
                        {

                            if (connectivity.Equals("Staggered"))
                            {

                                // Example with BondLength 30: the bond must be longer than about
                                // 42.43 and rise more than 15 vertically. A bond 50 long with |dy|
                                // 40 becomes staggered; one 40 long falls back to the linear
                                // outline.
                                if (distanceBond > SolidBondProcessor<E>.theSQRT2 * environment.BondLength && Math.Abs(aux.Y) > environment.BondLength / 2)
                                {

                                    mainShape = this.GetBondStaggeredPoints(bond);

                                }
                                else
                                {

                                    mainShape = this.GetBondLinearPoints();

                                }

                            }

                        }

                    }

                    List<ParsedElement> crossBonds = environment.GetCrossBonds(bond.Id);
                    // The region path is taken only for Unspecified connectivity. Any other
                    // connectivity with cross bonds goes to the listed-shapes branch.
                    if (crossBonds != null && connectivity != string.Empty && connectivity.Equals("Unspecified"))
                    {

                        GraphicsPath gPath = this.CreateGraphicsPath(mainShape);
                        // The linear outline becomes a GDI+ region so that the extra bond shapes
                        // and the crossing bonds can be combined with it by region operations.
                        Region unification = new Region(gPath);

                        if (Order.Equals("2") || (Order.Equals("1.5") && bond.GetAttribute("Display2").Equals("Dash")))
                        {

                            if (doublePosition != 2)
                            {

                                // The double bond region is unioned onto the main outline when
                                // doublePosition is not 2. This branch reads doublePosition as the
                                // field currently holds it.
                                unification.Union(this.CreateBondRegionFromConfigurations(this.DoubleBondProcess()));

                            }
                            else
                            {

                                // When doublePosition is 2, the main outline is dropped and only
                                // the double bond region remains.
                                unification = this.CreateBondRegionFromConfigurations(this.DoubleBondProcess());

                            }

                        }
                        else
                        {

                            if (Order.Equals("3"))
                            {

                                unification.Union(this.CreateBondRegionFromConfigurations(this.TripleBondProcess()));

                            }

                        }

                        foreach (ParsedElement crossBond in crossBonds)
                        {

                            // Each crossing bond gets the current region and returns a new one, so
                            // the results build on each other in list order.
                            unification = this.CrossBondProcess(unification, crossBond);

                        }
                            
                        configurations.Add(this.CreateConfigurationFromRegion(unification));

                    }
                    else
                    {

                        // In this branch order 2.5 also counts as a double bond, while the region
                        // branch above accepts only 2 and dashed 1.5.
                        if ((Order.Equals("2") || Order.Equals("2.5")) || (Order.Equals("1.5") && bond.GetAttribute("Display2").Equals("Dash")))
                        {

                            // The double position is computed fresh here, before the check below.
                            // A value of 2 leaves out the main outline.
                            this.doublePosition = BondProcessor<E>.CalculateDoublePosition(bond);


                            if (doublePosition != 2)
                            {

                                // The main outline goes first, followed by the shapes returned for
                                // the double bond.
                                configurations.Add(new SplineConfiguration(mainShape, true));

                                configurations.AddRange(this.DoubleBondProcess());

                            }
                            else
                            {

                                configurations.AddRange(this.DoubleBondProcess());

                            }

                        }
                        else
                        {

                            if (Order.Equals("3"))
                            {

                                configurations.Add(new SplineConfiguration(mainShape, true));

                                configurations.AddRange(this.TripleBondProcess());

                            }
                            else
                            {

                                if (Order.Equals("4"))
                                {

                                    // Order 4 uses only the quadruple bond shapes, with no main
                                    // outline.
                                    configurations.AddRange(this.QuadrupleBondProcess());

                                }
                                else
                                {

                                    // Any other order, such as 1, draws only the main outline.
                                    // With unrecognised connectivity this outline has no points.
                                    configurations.Add(new SplineConfiguration(mainShape, true));

                                }

                            }

                        }

                    }

                    // All collected shapes are wrapped in one filled composite, keyed by the
                    // Display value. It takes the processor's colour and the bond's z-order.
                    theConfiguration = new CompositeShapeConfiguration(bond.GetAttribute("Display"), configurations);
                    theConfiguration.IsFill = true;
                    theConfiguration.Color = this.Color;
                    theConfiguration.ZOrder = bond.ZOrder;

                }

                #endregion

                #region Test_If_Is_Not_Touching_Paper

                else
                {

                    List<ParsedElement> crossBonds = environment.GetCrossBonds(bond.Id);
                    if (crossBonds != null)
                    {

                        // A parameterless GDI+ Region is infinite. The double and quadruple orders
                        // below replace it; for other orders it stays as is before the cross bonds
                        // are applied.
                        Region unification = new Region();

                        if (Order.Equals("2") || (Order.Equals("1.5") && bond.GetAttribute("Display2").Equals("Dash")))
                        {

                            unification = this.CreateBondRegionFromConfigurations(this.DoubleBondProcess());

                        }
                        else
                        {

                            if (Order.Equals("4"))
                            {

                                unification = this.CreateBondRegionFromConfigurations(this.QuadrupleBondProcess());

                            }

                        }

                        foreach (ParsedElement crossBond in crossBonds)
                        {

                            unification = this.CrossBondProcess(unification, crossBond);

                        }

                        configurations.Add(this.CreateConfigurationFromRegion(unification));

                    }
                    else
                    {

                        // Without cross bonds, only double (or dashed 1.5) and quadruple orders
                        // add shapes in this branch. Other orders leave the composite empty.
                        if (Order.Equals("2") || (Order.Equals("1.5") && bond.GetAttribute("Display2").Equals("Dash")))
                        {

                            if (doublePosition != 2)
                            {

                                // No outline is built in this branch. The centre line runs instead
                                // as a stroked segment between the processor's X1/Y1 and X2/Y2,
                                // with LineWidth as its stroke width.
                                translator.utils.Point p1 = new translator.utils.Point(this.X1, this.Y1);
                                translator.utils.Point p2 = new translator.utils.Point(this.X2, this.Y2);

                                SegmentConfiguration segment = new SegmentConfiguration(p1, p2);
                                segment.StrokeWidth = this.LineWidth;

                                configurations.Add(segment);

                                configurations.AddRange(this.DoubleBondProcess());

                            }
                            else
                            {

                                configurations.AddRange(this.DoubleBondProcess());

                            }

                        }
                        else
                        {

                            if (Order.Equals("4"))
                            {

                                configurations.AddRange(this.QuadrupleBondProcess());

                            }

                        }

                    }

                    theConfiguration = new CompositeShapeConfiguration(bond.GetAttribute("Display"), configurations);
                    theConfiguration.IsFill = true;
                    theConfiguration.Color = this.Color;
                    theConfiguration.ZOrder = bond.ZOrder;

                }

                #endregion

            }

            // Set in every case, so a bond missing E, B or Display clears any earlier result to
            // null.
            this.ResultingConfiguration = theConfiguration;

        }

        #endregion

        /// <summary>
        /// Builds a stepped band of nine points: up from the begin join height to the midpoint
        /// height, across to the end atom, then to the end join height, and back the same way. The
        /// band is 2·hashWidth wide.
        /// </summary>
        private List<translator.utils.Point> GetBondStaggeredPoints(ParsedElement bond)
        {

            List<translator.utils.Point> result = new List<translator.utils.Point>();

            // Here the cast uses 'as', so a non-CDXML environment gives null, and the next call
            // fails with NullReferenceException.
            CDXMLEnvironment environment = (object)this.myEnvironment as CDXMLEnvironment;

            translator.utils.Point pointBegin = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("B")), null);
            translator.utils.Point pointEnd = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("E")), null);

            Quadrant quadrant = GeometricOperations.quadrant(pointBegin.X, pointBegin.Y, pointEnd.X, pointEnd.Y);
            // Half-width of the band. Example: an environment BoldWidth of 2 gives 0.2, so each
            // leg is 0.4 wide.
            double hashWidth = environment.BoldWidth / 10;
            // The horizontal leg of the step runs at the mean Y of the two atoms. Example: atoms
            // at Y 0 and 20 put it at Y 10.
            double centralHeight = (pointBegin.Y + pointEnd.Y) / 2;

            double offset = 0;
            // The vertical end offset defaults to the environment's MarginWidth. A BoldWidth
            // attribute on the bond overrides it, and an unparsable value throws FormatException.
            double BoldWidth = environment.MarginWidth;
            if (bond.HasAttribute("BoldWidth"))
            {
                BoldWidth = Double.Parse(bond.GetAttribute("BoldWidth"));
            }
            offset = BoldWidth;
            // The offset is negated for the second and third quadrants, so the band's ends sit on
            // the other side of the join centres.
            if (quadrant == Quadrant.Second || quadrant == Quadrant.Third)
            {
                offset *= -1;
            }

            result.Add(new translator.utils.Point(pointBegin.X, this.pointBeginCenter.Y + offset));
            result.Add(new translator.utils.Point(pointBegin.X + hashWidth, this.pointBeginCenter.Y + offset));
            // The first and third quadrants put the outer track above the midpoint height and the
            // return track below it; the other quadrants swap them. This keeps the polygon's edges
            // from crossing.
            if (quadrant == Quadrant.First || quadrant == Quadrant.Third)
            {
                result.Add(new translator.utils.Point(pointBegin.X + hashWidth, centralHeight - hashWidth));
                result.Add(new translator.utils.Point(pointEnd.X + hashWidth, centralHeight - hashWidth));
            }
            else
            {
                result.Add(new translator.utils.Point(pointBegin.X + hashWidth, centralHeight + hashWidth));
                result.Add(new translator.utils.Point(pointEnd.X + hashWidth, centralHeight + hashWidth));
            }
            result.Add(new translator.utils.Point(pointEnd.X + hashWidth, this.pointEndCenter.Y - offset));
            result.Add(new translator.utils.Point(pointEnd.X - hashWidth, this.pointEndCenter.Y - offset));
            if (quadrant == Quadrant.First || quadrant == Quadrant.Third)
            {
                result.Add(new translator.utils.Point(pointEnd.X - hashWidth, centralHeight + hashWidth));
                result.Add(new translator.utils.Point(pointBegin.X - hashWidth, centralHeight + hashWidth));
            }
            else
            {
                result.Add(new translator.utils.Point(pointEnd.X - hashWidth, centralHeight - hashWidth));
                result.Add(new translator.utils.Point(pointBegin.X - hashWidth, centralHeight - hashWidth));
            }
            // The path ends hashWidth left of where it began, at the same height.
            result.Add(new translator.utils.Point(pointBegin.X - hashWidth, this.pointBeginCenter.Y + offset));
            return result;

        }

        /// <summary>
        /// Returns an eight-point loop shifted sideways by half a bond length, but only for
        /// near-horizontal bonds; any other bond gets the linear outline.
        /// </summary>
        private List<translator.utils.Point> GetBondBridgedPoints(ParsedElement bond)
        {

            List<translator.utils.Point> result = new List<translator.utils.Point>();

            CDXMLEnvironment environment = (object)this.myEnvironment as CDXMLEnvironment;

            translator.utils.Point pointBegin = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("B")), null);
            translator.utils.Point pointEnd = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(environment.GetCoords(bond.GetAttribute("E")), null);

            Vector aux = new Vector(pointBegin.Substract(pointEnd));
            // Math.Atan2 gives -180..180 degrees. Example: a vector of (-10, 0.5) gives about
            // 177.1°, and 177.1 % 175 = 2.1 passes the test below.
            double angleDegrees = Math.Atan2(aux.Y, aux.X) * SolidBondProcessor<E>.theDEGperRAD;

            double diffBy90 = Math.Abs(angleDegrees) % SolidBondProcessor<E>.littleAngle;

            if (diffBy90 < 10)
            {

                double halfLine = environment.BondLength / 2;

                Vector newPerpendicular = new Vector();
                newPerpendicular.X = -aux.Y;
                newPerpendicular.Y = aux.X;
                // The perpendicular (-y, x) is scaled to half the bond length. The shifted begin
                // and end centres below sit that far off the bond line.
                newPerpendicular = newPerpendicular.ScaleTo(halfLine);

                translator.utils.Point newBeginCenter = new translator.utils.Point(pointBegin.X + newPerpendicular.X, pointBegin.Y + newPerpendicular.Y);
                translator.utils.Point newEndCenter = new translator.utils.Point(pointEnd.X + newPerpendicular.X, pointEnd.Y + newPerpendicular.Y);

                // Corner points at each atom, laid off to either side along bondAngle by half the
                // begin or end width.
                translator.utils.Point bbLeft = GeometricOperations.Offset(pointBegin, this.bondAngle, BondProcessor<E>.GetBeginWidth(bond) / 2);
                translator.utils.Point bbRight = GeometricOperations.Offset(pointBegin, this.bondAngle, -BondProcessor<E>.GetBeginWidth(bond) / 2);

                translator.utils.Point beLeft = GeometricOperations.Offset(pointEnd, this.bondAngle, BondProcessor<E>.GetEndWidth(bond) / 2);
                translator.utils.Point beRight = GeometricOperations.Offset(pointEnd, this.bondAngle, -BondProcessor<E>.GetEndWidth(bond) / 2);

                double halfBondAngle = GeometricOperations.Distance(bbLeft, pointBegin);
                double rectangleAngleRadians = GeometricOperations.DegreesToRadians(SolidBondProcessor<E>.rectangleAngle);
                // Half the begin width divided by sin 45°. Example: a begin width of 2 gives 1 /
                // 0.707 ≈ 1.414.
                double distanceToRectangle = halfBondAngle / Math.Sin(rectangleAngleRadians);

                translator.utils.Point newPoint1Begin = GeometricOperations.Offset(newBeginCenter, rectangleAngleRadians, distanceToRectangle);
                translator.utils.Point newPoint2Begin = GeometricOperations.Offset(newBeginCenter, rectangleAngleRadians, -distanceToRectangle);

                // The end corners use 135°, which is 45° plus a right angle, so they lean the
                // other way from the begin corners. These angles are fixed and do not follow the
                // bond's direction.
                rectangleAngleRadians += Math.PI / 2;

                translator.utils.Point newPoint1End = GeometricOperations.Offset(newEndCenter, rectangleAngleRadians, distanceToRectangle);
                translator.utils.Point newPoint2End = GeometricOperations.Offset(newEndCenter, rectangleAngleRadians, -distanceToRectangle);

                // The atom corners are moved by the distance from the atom to its projected begin
                // join centre, in the direction bondAngle − 90°, so they line up with the join
                // points.
                double offset = GeometricOperations.Distance(pointBegin, this.pointBeginCenter);
                bbLeft = GeometricOperations.Offset(bbLeft, (this.bondAngle - Math.PI / 2), offset);
                bbRight = GeometricOperations.Offset(bbRight, (this.bondAngle - Math.PI / 2), offset);
                beLeft = GeometricOperations.Offset(beLeft, (this.bondAngle - Math.PI / 2), offset);
                beRight = GeometricOperations.Offset(beRight, (this.bondAngle - Math.PI / 2), offset);

                Quadrant quadrant = GeometricOperations.quadrant(pointBegin.X, pointBegin.Y, pointEnd.X, pointEnd.Y);

                // The order of the points depends on the quadrant, so that the corners of the
                // begin and end atoms join up into a loop without crossing.
                if (quadrant == Quadrant.First || quadrant == Quadrant.Second)
                {

                    result.Add(bbLeft);
                    result.Add(newPoint1Begin);
                    result.Add(newPoint1End);
                    result.Add(beRight);
                    result.Add(beLeft);
                    result.Add(newPoint2End);
                    result.Add(newPoint2Begin);
                    result.Add(bbRight);

                }
                else
                {

                    result.Add(bbRight);
                    result.Add(newPoint1Begin);
                    result.Add(newPoint1End);
                    result.Add(beLeft);
                    result.Add(beRight);
                    result.Add(newPoint2End);
                    result.Add(newPoint2Begin);
                    result.Add(bbLeft);

                }

            }
            else
            {

                result = this.GetBondLinearPoints();

            }

            return result;

        }

        /// <summary>
        /// Returns the six join points in a fixed order: left, centre and right at the begin, then
        /// left, centre and right at the end. The values are only meaningful after
        /// InitializeBondJoinPoints.
        /// </summary>
        private List<translator.utils.Point> GetBondLinearPoints()
        {

            List<translator.utils.Point> result = new List<translator.utils.Point>();

            result.Add(this.pointBeginLeft);
            result.Add(this.pointBeginCenter);
            result.Add(this.pointBeginRight);
            result.Add(this.pointEndLeft);
            result.Add(this.pointEndCenter);
            result.Add(this.pointEndRight);

            return result;

        }
    }
}
