using System;

using translator.utils;

namespace translator.processors.cdxml
{
    // SKELETON: to be filled in.
    public class TextProcessor<E> : CDXMLProcessor<E> where E : translator.Environment
    {
        public TextProcessor() { }

        protected override void Process() { throw new NotImplementedException(); }
        protected virtual Point GetPosition() { throw new NotImplementedException(); }
        public static void ProcessFormula(ParsedElement text) { throw new NotImplementedException(); }
    }
}
