using System;

using translator.domains;
using translator.sources;

namespace translator
{
	/// <summary>
	/// This object singleton is responsible for dynamically
	/// loading the correct parser of the chosen file based on information
	/// about available parsers and the currently loaded modules (namely
	/// file support modules).
	/// </summary>
	public sealed class ParserFactory
	{
		private static ParserFactory myInstance;
		private IDomainConfiguration myDomainConfiguration;

		/// <summary>
		/// Private constructor to prevent clients from instantiating.
		/// </summary>
		private ParserFactory() { }

		/// <summary>
		/// Static initializer of this singleton object
		/// </summary>
		/// <exception cref="DomainConfigurationException">
		/// Thrown when the <code>ParserFactory</code>'s internal <code>DomainConfiguration</code>
		/// object instantiation fails.
		/// </exception>
		static ParserFactory()
		{
			// Any failure here is wrapped in DomainConfigurationException. Because it is thrown
			// from a static constructor, callers see it as a TypeInitializationException on first
			// use of ParserFactory.
			try
			{
				myInstance = new ParserFactory();

				// A process environment variable names the configuration type. If it is unset or
				// names no loadable type, the next statement throws and the catch below wraps it.
				string domainConfigurationClassName =
					System.Environment.GetEnvironmentVariable("translator.domain.DomainConfiguration");

				IDomainConfiguration domainConfiguration =
					(IDomainConfiguration)Activator.CreateInstance(Type.GetType(domainConfigurationClassName));

				// The configuration is loaded before it is attached to the instance, so Instance
				// never exposes an unloaded one.
				domainConfiguration.LoadConfiguration();

				myInstance.DomainConfiguration = domainConfiguration;
			}
			catch (Exception e)
			{
				throw new DomainConfigurationException(e.ToString());
			}
		}
		#region Public Methods

		/// <summary>
		/// Return a parser correspondent to a <see cref="ISource"/> object.
		/// </summary>
		/// <param name="source">
		/// <see cref="ISource"/> object containing the location of the source file.
		/// </param>
		/// <returns>
		/// An <see cref="IParser"/> object whose toString() method is the original
		/// ISource object instance that input this ParserFactory method. 
		/// </returns>
		/// <exception cref="DomainNotSupportedException">
		/// Thrown when there is no parser available for the required source file. 
		/// </exception>
		/// <exception cref="DomainConfigurationException">
		/// Thrown when there is a problem while accessing the configuration of this Translator's domains.
		/// </exception>
		/// <example>
		/// 	<code>
		/// string cdxPath;
		/// Console.WriteLine("Please type a valid path to a source CDX file");
		/// cdxPath = Console.ReadLine();
		/// ISource source = new CDXFileSource(cdxPath);
		/// IParser cdxParser = ParserFactory.Instance.GetParser(source);
		/// </code>
		/// In the code above, <code>cdxParser</code> is a <code>IParser</code>'s implementation 
		/// that can parse the source file of path <code>cdxPath</code>.
		/// </example>
		/// <seealso cref="IDomainVerifier"/>
		/// <seealso cref="IDomainConfiguration"/>
		/// <seealso cref="IParser"/>
		/// <seealso cref="ISource"/>
		public IParser GetParser(ISource source)
		{
			IParser parser = null;

			try
			{
				// Every verifier of every domain is tried, with no early exit. If several accept
				// the source, the parser from the last match is returned.
				foreach (string supportedParserDomain in myDomainConfiguration.GetParsers())
				{
					foreach (IDomainVerifier verifier in myDomainConfiguration.GetVerifiers(supportedParserDomain))
					{
						// The domain string is used as a type name. It is always looked up in the
						// CDXMLFileSupport assembly, whatever the domain.
						if (verifier.IsDomainSupported(source))
						{
							// BEST WORKAROUND BECAUSE SOMEHOW ASSEMBLIES ON SAME DIRECTORY ARE IGNORED
							parser = (IParser)Activator.CreateInstance("CDXMLFileSupport", supportedParserDomain).Unwrap();
							// Each created parser gets the source that was just verified.
							parser.Source = source;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any failure inside the loops, including a verifier or parser creation error, is
				// reported as a configuration problem, not as an unsupported format.
				throw new DomainConfigurationException(e.ToString());
			}

			// Null here means no verifier accepted the source.
			if (parser == null)
			{
				throw new DomainNotSupportedException("Unsupported file format.");
			}
			else
			{
				return parser;
			}
		}
		#endregion

		#region High-level Attributes

		/// <summary>
		/// Gets the singleton instance of this object.
		/// </summary>
		public static ParserFactory Instance { get { return myInstance; } }

		/// <summary>
		/// Gets or sets the configuration of the supported domains.
		/// </summary>
		public IDomainConfiguration DomainConfiguration
		{
			get { return myDomainConfiguration; }
			set { myDomainConfiguration = value; }
		}
		#endregion
	}
}
