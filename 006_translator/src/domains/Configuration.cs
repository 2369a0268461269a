using System.Xml.Serialization;

namespace translator.domains
{
    /// <summary>
    /// Root element of the domain configuration file:
    /// <code>
    /// &lt;configuration&gt;
    ///   &lt;documentPreferences shadowRatio="50" /&gt;
    ///   &lt;parser name="parser type name"&gt;
    ///     &lt;verifier&gt;verifier type name, assembly&lt;/verifier&gt;
    ///   &lt;/parser&gt;
    /// &lt;/configuration&gt;
    /// </code>
    /// Member names follow the element and attribute names of the file.
    /// </summary>
    [XmlRoot("configuration", Namespace = "", IsNullable = false)]
    public class Configuration
    {
        private DocumentPreferences documentPreferencesField;

        private ParserConfiguration[] parserField;

        [XmlElement("documentPreferences")]
        public DocumentPreferences documentPreferences
        {
            get { return this.documentPreferencesField; }
            set { this.documentPreferencesField = value; }
        }

        [XmlElement("parser")]
        public ParserConfiguration[] parser
        {
            get { return this.parserField; }
            set { this.parserField = value; }
        }
    }
}
