/*
 * Builds the CDXML processor table by passing each element name, with a new processor instance
 * typed on the base Environment, to AddProcessor. All calls sit in one try block. A
 * ProcessorException from any registration therefore skips every name after it, and the
 * constructor still returns normally with only the earlier processors in place. Several names
 * share a processor class, but each name gets its own instance.
 */
using System;
using translator.cdxml;

namespace translator.processors.cdxml {
	/// <summary>
	/// A ProcessorFactory that contains a specific list of processors for translating a given CDXML-formatted file.
	/// </summary>
    public class CDXMLProcessorFactory : ProcessorFactory
    {
        /// <summary>
        /// Configure the ProcessorFactory by adding all processors that this factory supports.
        /// </summary>
        public CDXMLProcessorFactory()
        {
            // add all default Processors
            try
            {
                AddProcessor("SolidBond", new SolidBondProcessor<Environment>());
                AddProcessor("WedgedHashBeginBond", new WedgeHashBeginBondProcessor<Environment>());
                AddProcessor("WedgedHashEndBond", new WedgeHashEndBondProcessor<Environment>());
                AddProcessor("HollowWedgeBond", new HollowBondProcessor<Environment>());
                AddProcessor("HashBond", new HashBondProcessor<Environment>());
                AddProcessor("DashBond", new DashBondProcessor<Environment>());
                AddProcessor("DativeBond", new DativeBondProcessor<Environment>());
                AddProcessor("WavyBond", new WavyBondProcessor<Environment>());
                // Wavy2Bond and DoubleEitherBond both map to DoubleEitherBondProcessor with
                // separate instances, so the two names share drawing logic but not the field
                // values each instance holds between elements.
                AddProcessor("Wavy2Bond", new DoubleEitherBondProcessor<Environment>());
                // T and RLogic are both handled by TextProcessor, each through its own instance.
                AddProcessor("T", new TextProcessor<Environment>());
                AddProcessor("RLogic", new TextProcessor<Environment>());
                AddProcessor("TLCPlate", new TLCPlateProcessor<Environment>());
                AddProcessor("DoubleEitherBond", new DoubleEitherBondProcessor<Environment>());
                AddProcessor("Spline", new SplineProcessor<Environment>());
                AddProcessor("Arrow", new ArrowProcessor<Environment>());
                AddProcessor("Rectangle", new RectangleProcessor<Environment>());
                AddProcessor("RoundedRectangle", new RoundedRectangleProcess<Environment>());
                AddProcessor("Circle", new CircleProcessor<Environment>());
                AddProcessor("Oval", new OvalProcessor<Environment>());
                AddProcessor("ArrowHeadless", new ArcProcessor<Environment>());
                AddProcessor("Hollow", new HollowArrowProcessor<Environment>());
                // BracketsProcessor draws from the first two BoundingBox points. For Square, the
                // lip length is (size + 8) / 16 plus half the line width, so size 24 with
                // lineWidth 1 gives 2 + 0.5 = 2.5. A BracketType other than Square, Round or Curly
                // (matched ignoring case) still yields a spline, but one with no segments. A
                // missing BracketType yields an empty composite.
                AddProcessor("Bracket", new BracketsProcessor<Environment>());
                AddProcessor("Wavy", new WavyLineProcessor<Environment>());
                AddProcessor("Table", new TableProcessor<Environment>());
                AddProcessor("SymbolRadical", new RadicalProcessor<Environment>());
                // ChargeProcessor scales from the start-to-end distance. With distance 9 and
                // lineWidth 1, CircleMinus and CirclePlus get a circle of size 4. The minus bar
                // runs from symbolStart.X - 2.5 to + 2.5 (2 from distance·2/9 plus half the line
                // width) with stroke 0.8. Plus and CirclePlus add a vertical bar of the same
                // length.
                AddProcessor("SymbolCharge", new ChargeProcessor<Environment>());
                AddProcessor("SymbolDagger", new DaggerProcessor<Environment>());
                AddProcessor("N", new NodeProcessor<Environment>());
                AddProcessor("lobe", new OrbitalProcessor<Environment>());
                AddProcessor("p", new POrbitalProcessor<Environment>());
                AddProcessor("hybrid", new HybridOrbitalProcessor<Environment>());
                AddProcessor("dz2", new DZ2OrbitalProcessor<Environment>());
                AddProcessor("dxy", new DXYOrbitalProcessor<Environment>());
                AddProcessor("EmbeddedObject", new EmbeddedObjectProcessor<Environment>());
                AddProcessor("StoichiometryGrid", new StoichiometryGridProcessor<Environment>());
                AddProcessor("Spectrum", new SpectrumProcessor<Environment>());
                AddProcessor("AlternativeGroup", new AlternativeGroupProcessor<Environment>());
                AddProcessor("Symbol", new QuerySymbolsProcessor<Environment>());
                AddProcessor("Constraint", new ConstraintProcessor<Environment>());
                AddProcessor("Geometry", new GeometryProcessor<Environment>());
                AddProcessor("1SubstrateEnzyme", new SubstrateEnzyme1Processor<Environment>());
                AddProcessor("2SubstrateEnzyme", new SubstrateEnzyme2Processor<Environment>());
                AddProcessor("Receptor", new ReceptorProcessor<Environment>());
                AddProcessor("IonChannel", new IonChannelProcessor<Environment>());
                AddProcessor("Immunoglobin", new InmunoglobinProcessor<Environment>());
                AddProcessor("GProteinAlpha", new GProteinAlphaProcessor<Environment>());
                AddProcessor("GProteinBeta", new GProteinBetaProcessor<Environment>());
                AddProcessor("GProteinGamma", new GProteinGamaProcessor<Environment>());
                AddProcessor("Golgi", new GolgiProcessor<Environment>());
                AddProcessor("EndoplasmicReticulum", new EndoplasmicReticulumProcessor<Environment>());
                AddProcessor("Cloud", new CloudProcessor<Environment>());
                AddProcessor("RibosomeA", new RibosomeAProcessor<Environment>());
                AddProcessor("RibosomeB", new RibosomeBProcessor<Environment>());
                AddProcessor("tRNA", new TRNAProcessor<Environment>());
                AddProcessor("Mitochondrion", new MitochondrionProcessor<Environment>());
                AddProcessor("HelixProtein", new HelixProteinProcessor<Environment>());
                AddProcessor("DNA", new DNAProcessor<Environment>());
                AddProcessor("OrnamentedBioShape", new OrnamentedShapeProcessor<Environment>());
                AddProcessor("Plasmidmap", new PlasmidMapProcessor<Environment>());
                AddProcessor("PlasmidRegion", new PlasmidRegionProcessor<Environment>());
                AddProcessor("ObjectTag", new ObjectTagProcessor<Environment>());
            }
            catch (ProcessorException e)
            {
                // The exception is only printed to standard error and not rethrown, so the caller
                // gets a factory without the processors listed after the failing call.
                utils.ExceptionUtils.WriteStackTrace(e, Console.Error);
            }
        }
    }
}
