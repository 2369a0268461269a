using System;

namespace translator.processors.cdxml
{
    // SKELETON: to be filled in.
    public class StoichiometryGridProcessor<E> : CDXMLProcessor<E> where E : translator.Environment
    {
        protected override void Process() { throw new NotImplementedException(); }
    }
}
