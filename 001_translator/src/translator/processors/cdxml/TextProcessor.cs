using System;
using System.Collections.Generic;

using translator.cddom.properties;
using translator.graphics;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Lays out a text element (a T or an RLogic) as one composite text: each line of its S runs
    /// becomes one text line at the anchor, moved down by the line height, and each run in a line
    /// one part with the run's font and colour.
    /// </summary>
    public class TextProcessor<E> : CDXMLProcessor<E> where E : translator.Environment
    {
        /// <summary>CDXML angles are degrees scaled by 65536.</summary>
        private const double ANGLE_UNITS_PER_DEGREE = 65536;

        /// <summary>Face bits of a run: bit 5 subscript, bit 6 superscript, both together formula.</summary>
        private const int SUBSCRIPT_FACE = 32;
        private const int FORMULA_FACE = 96;

        public TextProcessor() { }

        /// <summary>
        /// Everything is read from the element here and not in Configure, because ObjectTagProcessor
        /// runs this once per child text without configuring the child.
        /// </summary>
        protected override void Process()
        {
            ParsedElement text = Element;
            CompositeTextConfiguration configuration = new CompositeTextConfiguration(text.Id);
            List<ParsedElement> colors = text.GetElements("Color");
            Color textColor = colors.Count > 0 ? ConvertColor(colors[0]) : null;
            Point position = GetPosition();

            // Runs are split at their line breaks, and every break starts a new line; a break at the
            // very end of the text opens no empty line.
            List<TextConfiguration> lines = new List<TextConfiguration>();
            TextConfiguration line = new TextConfiguration(position.X, position.Y, 0);
            lines.Add(line);
            foreach (ParsedElement run in text.GetElements("S"))
            {
                Font font = Font.CreateFromElement(run);
                Color runColor = ConvertColor(run.GetElements("Color")[0]);
                if (runColor == null)
                {
                    runColor = textColor;
                }
                string[] pieces = run.Value.Split('\n');
                for (int index = 0; index < pieces.Length; index++)
                {
                    if (index > 0)
                    {
                        line = new TextConfiguration(position.X, position.Y, 0);
                        lines.Add(line);
                    }
                    if (pieces[index].Length > 0)
                    {
                        line.AddPart(pieces[index], font, runColor);
                    }
                }
            }
            if (lines.Count > 1 && line.Parts.Count == 0)
            {
                lines.Remove(line);
            }

            double lineHeight = GetLineHeight(text, lines);
            int justification = GetJustification(text);
            for (int index = 0; index < lines.Count; index++)
            {
                lines[index].Y = position.Y + index * lineHeight;
                configuration.AddLine(lines[index]);
            }

            configuration.Justification = justification;
            configuration.Alignment = GetAlignment(text);
            configuration.LineHeight = lineHeight;
            if (text.HasAttribute("RotationAngle"))
            {
                configuration.RotationAngle = (int)Math.Round(double.Parse(text.GetAttribute("RotationAngle")) / ANGLE_UNITS_PER_DEGREE);
            }
            configuration.IsDisplay = !StringUtils.EqualsIgnoreCase(text.GetAttribute("Visible"), "no");
            configuration.ZOrder = this.zOrder = text.ZOrder;

            if (text.HasAttribute("BoundingBox"))
            {
                // The stored box moves with the anchor when GetPosition places the text elsewhere.
                translator.utils.Rectangle box = ParseBoundingBox(text.GetAttribute("BoundingBox"), text);
                Point anchor = ParseCoords(text.GetAttribute("P"), text);
                configuration.BoundingBox = new BoundingBox(
                    new Point(box.Left + position.X - anchor.X, box.Top + position.Y - anchor.Y),
                    box.Right - box.Left, box.Bottom - box.Top);
                if (justification == Text.theFullJustification)
                {
                    SetWordSpacing(lines, box.Right - box.Left);
                }
            }

            myResultingConfiguration = configuration;
        }

        /// <summary>
        /// The text anchor: the baseline start of the first line for left justified text, its middle
        /// for centred and its end for right justified text.
        /// </summary>
        protected virtual Point GetPosition()
        {
            return ParseCoords(Element.GetAttribute("P"), Element);
        }

        /// <summary>
        /// A formula run (face 96) shows its digits as subscripts: the run is split into pieces of
        /// digits, which keep the other face bits with the subscript bit, and pieces of other
        /// characters, which keep the other face bits only. The pieces replace the run in place.
        /// </summary>
        public static void ProcessFormula(ParsedElement text)
        {
            List<ParsedElement> children = new List<ParsedElement>();
            foreach (IParsedObject child in text.Elements)
            {
                children.Add((ParsedElement)child);
            }
            text.RemoveAllElements(children);
            foreach (ParsedElement child in children)
            {
                int face = child.Name == "S" ? int.Parse(child.GetAttribute("Face")) : 0;
                if ((face & FORMULA_FACE) != FORMULA_FACE || string.IsNullOrEmpty(child.Value))
                {
                    text.AddElement(child);
                    continue;
                }
                List<string> pieces = new List<string>();
                string value = child.Value;
                int start = 0;
                for (int index = 1; index <= value.Length; index++)
                {
                    if (index == value.Length || char.IsDigit(value[index]) != char.IsDigit(value[start]))
                    {
                        pieces.Add(value.Substring(start, index - start));
                        start = index;
                    }
                }
                // Piece ids extend the run's id with a fixed width number, so they keep sorting in
                // run order as strings.
                int width = Convert.ToString(pieces.Count).Length;
                for (int index = 0; index < pieces.Count; index++)
                {
                    ParsedElement piece = child.Copy();
                    piece.Id = child.Id + Convert.ToString(index).PadLeft(width, '0');
                    piece.Environment = child.Environment;
                    piece.ZOrder = child.ZOrder;
                    piece.Value = pieces[index];
                    int pieceFace = face & ~FORMULA_FACE;
                    if (char.IsDigit(pieces[index][0]))
                    {
                        pieceFace |= SUBSCRIPT_FACE;
                    }
                    piece.AddAttribute("Face", Convert.ToString(pieceFace));
                    text.AddElement(piece);
                }
            }
        }

        /// <summary>
        /// LineHeight, else CaptionLineHeight, in points; "auto", "variable" or neither gives the
        /// largest line spacing of the fonts used.
        /// </summary>
        private static double GetLineHeight(ParsedElement text, List<TextConfiguration> lines)
        {
            foreach (string name in new string[] { "LineHeight", "CaptionLineHeight" })
            {
                string value = text.GetAttribute(name);
                if (value.Length > 0 && !StringUtils.EqualsIgnoreCase(value, "auto") &&
                    !StringUtils.EqualsIgnoreCase(value, "variable"))
                {
                    return double.Parse(value);
                }
            }
            double lineHeight = 0;
            foreach (TextConfiguration line in lines)
            {
                for (int index = 0; index < line.Parts.Count; index++)
                {
                    lineHeight = Math.Max(lineHeight, line.GetFont(Convert.ToString(index)).LineSpacingPixel);
                }
            }
            return lineHeight;
        }

        /// <summary>
        /// Left, Center, Right and Full by name, or the number itself (RLogic gives "0"); any other
        /// value is left justified.
        /// </summary>
        private static int GetJustification(ParsedElement text)
        {
            string justification = text.GetAttribute("Justification");
            int number;
            if (int.TryParse(justification, out number))
            {
                return number;
            }
            if (StringUtils.EqualsIgnoreCase(justification, "Center"))
            {
                return Text.theCenterJustification;
            }
            if (StringUtils.EqualsIgnoreCase(justification, "Right"))
            {
                return Text.theRightJustification;
            }
            if (StringUtils.EqualsIgnoreCase(justification, "Full"))
            {
                return Text.theFullJustification;
            }
            return Text.theLeftJustification;
        }

        /// <summary>
        /// The label alignment, or else the label display of the owning node: "Above" stacks the
        /// lines upward from the node, as BondProcessor reads them.
        /// </summary>
        private static int GetAlignment(ParsedElement text)
        {
            string alignment = text.HasAttribute("LabelAlignment") ? text.GetAttribute("LabelAlignment")
                : text.GetAttribute("LabelDisplay");
            if (StringUtils.EqualsIgnoreCase(alignment, "Above"))
            {
                return TextConfiguration.theAboveAlignment;
            }
            if (StringUtils.EqualsIgnoreCase(alignment, "Center"))
            {
                return Text.theCenterAlignment;
            }
            if (StringUtils.EqualsIgnoreCase(alignment, "Right"))
            {
                return Text.theRightAlignment;
            }
            return Text.theLeftAlignment;
        }

        /// <summary>
        /// Fully justified lines but the last are stretched to the box width by sharing the missing
        /// width among their spaces.
        /// </summary>
        private void SetWordSpacing(List<TextConfiguration> lines, double width)
        {
            translator.cdxml.CDXMLEnvironment env = (translator.cdxml.CDXMLEnvironment)(object)Environment;
            for (int lineIndex = 0; lineIndex < lines.Count - 1; lineIndex++)
            {
                TextConfiguration line = lines[lineIndex];
                double advance = 0;
                int spaces = 0;
                for (int partIndex = 0; partIndex < line.Parts.Count; partIndex++)
                {
                    Font font = line.GetFont(Convert.ToString(partIndex));
                    // Spaces that end the line are not stretched.
                    string part = partIndex == line.Parts.Count - 1 ? line.Parts[partIndex].TrimEnd(' ') : line.Parts[partIndex];
                    foreach (char character in part)
                    {
                        advance += env.GetAdvance(font, character.ToString());
                        if (character == ' ')
                        {
                            spaces++;
                        }
                    }
                }
                if (spaces > 0 && advance < width)
                {
                    line.WordSpacing = (width - advance) / spaces;
                }
            }
        }
    }
}
