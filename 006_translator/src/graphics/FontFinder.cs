using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

namespace translator.graphics
{
    /// <summary>
    /// Tells which fonts are installed and from which file a font family comes. The font
    /// folders are searched once, on the first file look-up, reading the family names from the
    /// name table of each font file.
    /// </summary>
    public sealed class FontFinder
    {
        private static readonly string[] theFontFilePatterns = { "*.ttf", "*.otf", "*.ttc" };

        private static FontFinder theInstance = new FontFinder();

        /// <summary>
        /// Font file path by family name, the names compared without regard to case.
        /// </summary>
        private Dictionary<string, string> myFontFiles;

        private FontFinder()
        {
        }

        public static FontFinder Instance
        {
            get { return theInstance; }
        }

        /// <summary>
        /// Tells whether a font family of that name is installed.
        /// </summary>
        public bool FontIsInstalled(string name)
        {
            using (InstalledFontCollection installedFonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in installedFonts.Families)
                {
                    if (String.Equals(family.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the file URI of the font file of a family, or an empty string when no font
        /// folder holds a file of that family.
        /// </summary>
        public string GetFontFileURI(string name)
        {
            if (myFontFiles == null)
            {
                myFontFiles = FindFontFiles();
            }

            string path;
            if (myFontFiles.TryGetValue(name, out path))
            {
                return new Uri(path).AbsoluteUri;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the family names of the font files in the system's font folders. Where several
        /// files hold a family, the file of its regular style is kept, else the first one found.
        /// </summary>
        private static Dictionary<string, string> FindFontFiles()
        {
            Dictionary<string, string> fontFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            HashSet<string> regularFamilies = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            List<string> folders = new List<string>();
            folders.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts));
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Fontconfig's system folders; the user's own folder is the special folder above.
                folders.Add("/usr/share/fonts");
                folders.Add("/usr/local/share/fonts");
            }

            foreach (string folder in folders)
            {
                if (folder.Length == 0 || !Directory.Exists(folder))
                {
                    continue;
                }
                foreach (string pattern in theFontFilePatterns)
                {
                    string[] files = Directory.GetFiles(folder, pattern, SearchOption.AllDirectories);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        using (PrivateFontCollection fileFonts = new PrivateFontCollection())
                        {
                            try
                            {
                                fileFonts.AddFontFile(file);
                            }
                            catch (Exception)
                            {
                                // A file that is not a readable font holds no family.
                                continue;
                            }
                            foreach (FontFamily family in fileFonts.Families)
                            {
                                bool regular = family.IsStyleAvailable(FontStyle.Regular);
                                if (!regularFamilies.Contains(family.Name) && (!fontFiles.ContainsKey(family.Name) || regular))
                                {
                                    fontFiles[family.Name] = file;
                                    if (regular)
                                    {
                                        regularFamilies.Add(family.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return fontFiles;
        }
    }
}
