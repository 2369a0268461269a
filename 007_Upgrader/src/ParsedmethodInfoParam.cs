namespace Upgrader
{
    /// <summary>
    /// Param text is kept as parsed and written back without changes.
    /// </summary>
    internal class ParsedmethodInfoParam : FullLineStructure
    {
        public ParsedmethodInfoParam()
        {
            type = FullLineStructureType.Param;
        }

        public override string ToCodeString()
        {
            //we dont necesarrily do soemthing. We just have the original params and this is all. All the process is done in the acompaniyng method info
            return str;
        }

        public override int Translate()
        {
            return 0;
        }
    }

}
