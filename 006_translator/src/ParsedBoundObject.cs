/*
 * Subtype of ParsedElement that adds no fields, behavior or overrides of its own.
 */
namespace translator
{
    public class ParsedBoundObject : ParsedElement
    {
        public ParsedBoundObject()
        {

        }
    }
}
