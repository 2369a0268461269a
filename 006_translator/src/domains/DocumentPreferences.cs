using System.Xml.Serialization;

namespace translator.domains
{
    /// <summary>
    /// The documentPreferences element of the domain configuration file.
    /// </summary>
    public class DocumentPreferences
    {
        private string shadowRatioField;

        /// <summary>
        /// Percentage of an element's colour kept in its shadow, as an integer string.
        /// </summary>
        [XmlAttribute("shadowRatio")]
        public string shadowRatio
        {
            get { return this.shadowRatioField; }
            set { this.shadowRatioField = value; }
        }
    }
}
