using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace translator.domains
{
    /// <summary>
    /// Domain configuration read from the XML file whose path is in the process environment
    /// variable file.configuration.path (see <see cref="Configuration"/> for the format). The
    /// verifiers are created when the file is loaded.
    /// </summary>
    public class XMLDomainConfiguration : IDomainConfiguration
    {
        /// <summary>
        /// Name of the process environment variable that holds the configuration file path.
        /// </summary>
        public const string CONFIGURATION_PATH_VARIABLE = "file.configuration.path";

        private Configuration myConfiguration;

        private List<string> myParsers = new List<string>();

        private Dictionary<string, List<IDomainVerifier>> myVerifiers = new Dictionary<string, List<IDomainVerifier>>();

        public XMLDomainConfiguration()
        {
        }

        /// <summary>
        /// Reads the configuration file and creates the verifiers it names. An unset variable, a
        /// missing file, a file that is not a configuration, or a verifier that cannot be created
        /// gives a DomainConfigurationException and leaves the earlier configuration in place.
        /// </summary>
        public void LoadConfiguration()
        {
            string path = System.Environment.GetEnvironmentVariable(CONFIGURATION_PATH_VARIABLE);

            try
            {
                Configuration configuration;
                using (XmlReader reader = XmlReader.Create(path))
                {
                    configuration = (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(reader);
                }

                List<string> parsers = new List<string>();
                Dictionary<string, List<IDomainVerifier>> verifiers = new Dictionary<string, List<IDomainVerifier>>();
                if (configuration.parser != null)
                {
                    foreach (ParserConfiguration parser in configuration.parser)
                    {
                        List<IDomainVerifier> parserVerifiers = new List<IDomainVerifier>();
                        if (parser.verifier != null)
                        {
                            foreach (string verifier in parser.verifier)
                            {
                                // The name must be assembly-qualified unless the verifier is in
                                // this assembly or mscorlib.
                                Type verifierType = Type.GetType(verifier.Trim(), true);
                                parserVerifiers.Add((IDomainVerifier)Activator.CreateInstance(verifierType));
                            }
                        }
                        verifiers.Add(parser.name, parserVerifiers);
                        parsers.Add(parser.name);
                    }
                }

                myConfiguration = configuration;
                myParsers = parsers;
                myVerifiers = verifiers;
            }
            catch (Exception e)
            {
                throw new DomainConfigurationException("The domain configuration \"" + path + "\" could not be loaded: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the parser type names in the order of the file.
        /// </summary>
        public List<string> GetParsers()
        {
            return myParsers;
        }

        /// <summary>
        /// Gets the verifiers of a configured parser, in the order of the file.
        /// </summary>
        public List<IDomainVerifier> GetVerifiers(string parser)
        {
            return myVerifiers[parser];
        }

        /// <summary>
        /// Gets the configuration as read from the file; null until it is loaded.
        /// </summary>
        public Configuration Configuration
        {
            get { return myConfiguration; }
        }
    }
}
