using System;
using System.Text;
using translator.processors;
using translator.domains;
using svgrenderer;

namespace translator.test
{
    /// <summary>
    /// Example of using SVG Renderer to convert CDXML file to SVG equivalent.
    /// Conversion process is done by Translation Engine.
    /// </summary>
    public class Program
    {
		private static string USER_HOME = "USERPROFILE";
		
		private static string ARG_CONFIGURATION = "-c";
        private static string ARG_DTD = "-d";
        private static string ARG_SOURCE = "-s";

        private static string FILE_CONFIGURATION = "configuration.xml";
        private static string FILE_DTD = "CDXML.dtd";
        private static string SOURCE = "CDXML";

        /// <summary>
        /// Perform conversion using Translation Engine DOM parser.
        /// In this case Domain is represented by CDXML.
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            String userHome = null;
            String configurationFilePath = null;
            String dtdFilePath = null;
            String source = null;
			
            userHome = System.Environment.GetEnvironmentVariable(USER_HOME);

			// Each option is followed by its value: -c configuration file, -d DTD, -s source file or
			// folder. What is not given is looked for in the user's home folder.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == ARG_CONFIGURATION) configurationFilePath = args[i + 1];
				else if (args[i] == ARG_DTD) dtdFilePath = args[i + 1];
				else if (args[i] == ARG_SOURCE) source = args[i + 1];
			}
			configurationFilePath = configurationFilePath ?? System.IO.Path.Combine(userHome, FILE_CONFIGURATION);
			source = source ?? System.IO.Path.Combine(userHome, SOURCE);

            // These variables are set for this process only, and must be set before any conversion
            // so the engine reads the XML domain configuration.
            System.Environment.SetEnvironmentVariable("translator.domain.DomainConfiguration", typeof(XMLDomainConfiguration).FullName);
			System.Environment.SetEnvironmentVariable("file.configuration.path", configurationFilePath);

            // SVG conversion
			string dirPath = source;
			CDXMLConverter converter = new CDXMLConverter();
			// The extension check is case-sensitive for these two spellings only; any other path
			// is treated as a directory.
			if (dirPath.EndsWith(".cdxml") || dirPath.EndsWith(".CDXML"))
			{
				converter.Convert(dirPath);
			}
			else
			{
				// Searches the whole tree in the order the file system returns; the converter takes
				// the .cdxml and .CDXML files among them.
				string[] realPaths = System.IO.Directory.GetFiles(dirPath, "*", System.IO.SearchOption.AllDirectories);
				for (int i = 0; i < realPaths.Length; i++)
				{
					converter.Convert(realPaths[i]);
				}
			}

			// Keeps the console window open until a key is pressed; with no console to read from
			// (input redirected) there is no key to wait for.
			if (!Console.IsInputRedirected) Console.ReadKey();
		}
	}
}
