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
                        List<string[]> names;
                        try
                        {
                            names = ReadFamilyNames(file);
                        }
                        catch (Exception)
                        {
                            // A file that is not a readable font holds no family.
                            continue;
                        }
                        foreach (string[] name in names)
                        {
                            if (!regularFamilies.Contains(name[0]) && (!fontFiles.ContainsKey(name[0]) || IsRegular(name[1])))
                            {
                                fontFiles[name[0]] = file;
                                if (IsRegular(name[1]))
                                {
                                    regularFamilies.Add(name[0]);
                                }
                            }
                        }
                    }
                }
            }
            return fontFiles;
        }

        private static bool IsRegular(string subfamily)
        {
            return String.Equals(subfamily, "Regular", StringComparison.OrdinalIgnoreCase)
                || String.Equals(subfamily, "Normal", StringComparison.OrdinalIgnoreCase)
                || String.Equals(subfamily, "Roman", StringComparison.OrdinalIgnoreCase)
                || String.Equals(subfamily, "Book", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the family (name id 1) and style (name id 2) of each font in a TrueType or
        /// OpenType file, or in a collection of them, from the file's name table. Windows names
        /// (UTF-16, US English first) are taken before Macintosh ones.
        /// </summary>
        private static List<string[]> ReadFamilyNames(string file)
        {
            List<string[]> names = new List<string[]>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
            {
                List<long> fontOffsets = new List<long>();
                if (ReadUInt32(reader) == 0x74746366) // "ttcf": a collection of fonts
                {
                    ReadUInt32(reader);
                    uint fontCount = ReadUInt32(reader);
                    for (uint i = 0; i < fontCount; i++)
                    {
                        fontOffsets.Add(ReadUInt32(reader));
                    }
                }
                else
                {
                    fontOffsets.Add(0);
                }

                foreach (long fontOffset in fontOffsets)
                {
                    reader.BaseStream.Position = fontOffset + 4;
                    int tableCount = ReadUInt16(reader);
                    reader.BaseStream.Position = fontOffset + 12;
                    long nameTable = -1;
                    for (int i = 0; i < tableCount && nameTable < 0; i++)
                    {
                        uint tag = ReadUInt32(reader);
                        ReadUInt32(reader);
                        uint offset = ReadUInt32(reader);
                        ReadUInt32(reader);
                        if (tag == 0x6E616D65) // "name"
                        {
                            nameTable = offset;
                        }
                    }
                    if (nameTable < 0)
                    {
                        continue;
                    }

                    reader.BaseStream.Position = nameTable + 2;
                    int recordCount = ReadUInt16(reader);
                    long strings = nameTable + ReadUInt16(reader);
                    string[] found = new string[2];
                    int[] rank = new int[2];
                    for (int i = 0; i < recordCount; i++)
                    {
                        reader.BaseStream.Position = nameTable + 6 + i * 12;
                        int platform = ReadUInt16(reader);
                        ReadUInt16(reader);
                        int language = ReadUInt16(reader);
                        int nameId = ReadUInt16(reader);
                        int length = ReadUInt16(reader);
                        int offset = ReadUInt16(reader);
                        int recordRank = platform == 3 ? (language == 0x409 ? 3 : 2) : (platform == 1 && language == 0 ? 1 : 0);
                        if ((nameId == 1 || nameId == 2) && recordRank > rank[nameId - 1])
                        {
                            reader.BaseStream.Position = strings + offset;
                            byte[] bytes = reader.ReadBytes(length);
                            found[nameId - 1] = platform == 3
                                ? System.Text.Encoding.BigEndianUnicode.GetString(bytes)
                                : System.Text.Encoding.ASCII.GetString(bytes);
                            rank[nameId - 1] = recordRank;
                        }
                    }
                    if (found[0] != null)
                    {
                        names.Add(found);
                    }
                }
            }
            return names;
        }

        private static int ReadUInt16(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(2);
            return (bytes[0] << 8) | bytes[1];
        }

        private static uint ReadUInt32(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(4);
            return ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
        }
    }
}
