/*
 * Turns a string line back into code by replacing its QUAT# markers with the matching text from
 * quatsStringList, and does no translation of its own.
 */
using System;

namespace Upgrader
{
    internal class ParsedMethodInfoString : FullLineStructure
    {
        public ParsedMethodInfoString()
        {
            type = FullLineStructureType.String;
        }

        public override string ToCodeString()
        {
            while (str.IndexOf("QUAT#") != -1)
            {
                // The three digits after QUAT# form a 1-based index, so "QUAT#002" maps to
                // quatsStringList[1]; Replace then swaps every copy of that marker.
                string markerDigits = str.Substring(str.IndexOf("QUAT#") + 5, 3);
                string marker = str.Substring(str.IndexOf("QUAT#"), 8);
                int markerNumber = int.Parse(markerDigits);
                string replaceString = quatsStringList[markerNumber-1];
                str = str.Replace(marker, replaceString);

            }

            return str;
        }

        public override int Translate()
        {
            return 0;
        }

    }
}
