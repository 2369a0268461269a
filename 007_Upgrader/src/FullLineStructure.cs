using System.Collections.Generic;

namespace Upgrader
{
    internal enum FullLineStructureType
    {
        String,
        Param
    }

    /// <summary>
    /// One piece of a parsed source line. String literals of the source file are kept in
    /// quatsStringList and stand in the text as QUAT#nnn markers, numbered from 1.
    /// </summary>
    internal abstract class FullLineStructure
    {
        public static List<string> quatsStringList = new List<string>();

        public string str;
        public FullLineStructureType type;

        public abstract string ToCodeString();

        public abstract int Translate();
    }
}
