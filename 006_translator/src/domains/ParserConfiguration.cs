using System.Xml.Serialization;

namespace translator.domains
{
    /// <summary>
    /// A parser element of the domain configuration file: the parser's type name and the type
    /// names of its verifiers. A verifier outside this assembly is named with its assembly
    /// ("type name, assembly name").
    /// </summary>
    public class ParserConfiguration
    {
        private string nameField;

        private string[] verifierField;

        [XmlAttribute("name")]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        [XmlElement("verifier")]
        public string[] verifier
        {
            get { return this.verifierField; }
            set { this.verifierField = value; }
        }
    }
}
