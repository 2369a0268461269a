using System;

namespace translator.processors.cdxml
{
    // SKELETON: to be filled in.
    public class SubstrateEnzyme1Processor<E> : BioShapeProcessor<E> where E : Environment
    {
        protected override void CreateProgram() { throw new NotImplementedException(); }
    }
}
