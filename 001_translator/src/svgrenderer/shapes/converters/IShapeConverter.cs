using System.Xml;
using translator.graphics.shapes;

namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Callers set Shape and Document before calling Convert, which creates the element in that
    /// document without attaching it.
    /// </summary>
    public interface IShapeConverter<T> where T : Shape
    {
        /// <summary>
        /// Create the element associated to the shape.
        /// </summary>
        /// <returns>a path element representing the shape.</returns>
        XmlElement Convert();

        /// <returns>associates the shape to this converter.</returns>
        T Shape { set; }

        /// <returns>associates the document to this converter.</returns>
        XmlDocument Document { set; }
    }
}
