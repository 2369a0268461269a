using System;
using System.Net;
using System.Xml;
using CDXMLFileSupport.svgrenderer.shapes.converters;
using translator.graphics;
using translator.graphics.shapes;

namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Class responsible for converting an shape into a SVG element.
    /// </summary>
    public class TextConverter<T> : IShapeConverter<T> where T : Shape
    {
        //CONSTANTS
        //shows the size in percent of the new font according to the old font based on the type of
        //the font position : subscript or superscript.
        private const double FONT_SIZE_PERCENT = 0.75;
        /// <summary>
        /// NEW_LINE and DISPLAY_NONE are not referenced for line breaks; DISPLAY_NONE doubles as
        /// the value "none" for both display and fill.
        /// </summary>
        private const String NEW_LINE = "\n";
        public const String DISPLAY_NONE = "none";

        //FIELDS: attributes associated with the <code>Text</code> shape to render.
        public T shape;
        public XmlDocument parentDocument;

        //PROPERTIES
        T IShapeConverter<T>.Shape
        {
            set { this.shape = value; }
        }

        XmlDocument IShapeConverter<T>.Document
        {
            set { this.parentDocument = value; }
        }


        /// <summary>
        /// Create the element associated to the <code>Text</code> shape associated with the
        /// converter.
        /// </summary>
        /// <returns>the g element representing the grouping of shapes.</returns>
        XmlElement IShapeConverter<T>.Convert()
        {
            CompositeText text = (CompositeText)(object)shape;
            XmlElement group = parentDocument.CreateElement("g", parentDocument.NamespaceURI);
            XmlElement textElement = parentDocument.CreateElement("text", parentDocument.NamespaceURI);
            // Keeping whitespace stops the renderer from collapsing spaces and line breaks in the
            // text runs.
            textElement.SetAttribute("xml:space", "preserve"); // to keep carriage returns

            Boolean hasOutlinedText = false;
            Boolean hasShadowedText = false;

            // set justifications inside SVG 
            if (text.Justification == Text.theLeftJustification)
            {
                textElement.SetAttribute("text-anchor", "start");
            }
            else if (text.Justification == Text.theRightJustification)
            {
                textElement.SetAttribute("text-anchor", "end");
            }
            else if (text.Justification == Text.theCenterJustification)
            {
                textElement.SetAttribute("text-anchor", "middle");
            }

            textElement.SetAttribute("text-rendering", "geometricPrecision");
            if (!text.IsDisplay)
            {
                textElement.SetAttribute("display", DISPLAY_NONE);
            }

            // set rotation around the position of the first text
            if (text.Shapes.Count > 0)
            {
                // The rotation pivots on the first run's point: the text is translated there,
                // rotated, then translated back. For a point (10,20) and a 90 degree angle this
                // gives "translate(10,20), rotate(90), translate(-10,-20)".
                if (text.RotationAngle != 0)
                {
                    Text firstText = (Text)text.Shapes[0];
                    textElement.SetAttribute("transform", "translate(" + SvgFormatting.FormatCoordinate(firstText.GetPoint().X) + ","
                            + SvgFormatting.FormatCoordinate(firstText.GetPoint().Y) + "), rotate(" + text.RotationAngle + "), translate("
                            + SvgFormatting.FormatCoordinate(-firstText.GetPoint().X) + "," + SvgFormatting.FormatCoordinate(-firstText.GetPoint().Y) + ")");
                }
            }

            // firstSubscript, firstSuperscript and yPos carry over between the pieces of a line, so
            // a shift started in one piece is undone on the next; each line starts unshifted at its
            // own point.
            Boolean firstElement;
            Boolean firstSubscript = false;
            Boolean firstSuperscript = false;
            double yPos = 0.0;

            // Each Text run becomes one tspan at its own point. Its later pieces become sibling
            // tspans that flow on from the previous one.
            foreach (Text t in text.Shapes)
            {
                firstElement = true;
                firstSubscript = false;
                firstSuperscript = false;

                XmlElement tspanText = parentDocument.CreateElement("tspan", parentDocument.NamespaceURI);
                XmlElement tspanShadow = null;

                tspanText.SetAttribute("x", SvgFormatting.FormatCoordinate(t.GetPoint().X));
                tspanText.SetAttribute("y", SvgFormatting.FormatCoordinate(t.GetPoint().Y));

                /* from the SVG spec : (http://www.w3.org/TR/SVGMobile12/text.html#TextAlignmentProperties) */
                /***
                * This attribute indicates the desired spacing between words and is applicable when horizontal text is displayed
                * in editors (that is, text runs fully justified). When justification is applied, the normal alignment point
                * for the text is ignored. Instead, the start-edge of the first character in the text string is placed at the
                * start point of the text object's baseline, the end-edge of the last character in the text string is placed at
                * the end point of the text object's baseline, and the characters in between are adjusted accordingly usually by
                * adjusting the sizes of word spaces (that is, the size of ASCII white space (0x20) and ideographic space
                * (0x3000)).
                ***/

                // per character details

                int i = 0;

                foreach (String @string in t.Values)
                {
                    XmlElement element;
                    if (firstElement)
                    {
                        element = tspanText;
                        firstElement = false;
                    }
                    else
                    {
                        element = parentDocument.CreateElement("tspan", parentDocument.NamespaceURI);
                    }

                    // Sibling pieces do not inherit from the first one, so each carries the spacing.
                    if (text.Justification == Text.theFullJustification)
                    {
                        element.SetAttribute("word-spacing", t.WordSpacing.ToString());
                    }

                    // Fonts and colors are looked up by the piece's zero-based index, passed as a
                    // string.
                    String number = Convert.ToString(i++);

                    translator.graphics.Font f = t.GetFont(number);
                    element.SetAttribute("font-family", f.Name);

                    // Double.Parse uses the current culture, so a size written with a dot may fail
                    // to parse under a comma-decimal culture.
                    double fontSize = Double.Parse(f.Size);

                    Color color = t.GetColor(number);
                    System.Text.StringBuilder colorStr = new System.Text.StringBuilder();
                    colorStr.Append("rgb(");
                    colorStr.Append(color.Red);
                    colorStr.Append(", ");
                    colorStr.Append(color.Green);
                    colorStr.Append(", ");
                    colorStr.Append(color.Blue);
                    colorStr.Append(")");

                    StyleElement style = f.Style;

                    if (style.IsBold())
                    {
                        element.SetAttribute("font-weight", "bold");
                    }
                    if (style.IsItalic())
                    {
                        element.SetAttribute("font-style", "italic");
                    }

                    if (style.IsUnderlined())
                    {
                        element.SetAttribute("text-decoration", "underline");
                    }
                    if (style.IsOutlined())
                    {
                        hasOutlinedText = true;
                    }
                    if (style.IsShadowed())
                    {
                        hasShadowedText = true;
                    }

                  // The previous piece was shifted, so dy first reverses that shift, for example
                  // +3 after a -3 superscript. The flag stays set while pieces of the same kind
                  // follow, and each one reverses the one before it.
                  if (firstSubscript || firstSuperscript)
                        {
                    if (firstSubscript)
                    {
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(-yPos));
                    if (!style.IsSubscript())
                        {
                        firstSubscript = false;
                    }
                    }
                    else
                    {
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(yPos));
                    if (!style.IsSuperscript())
                        {
                        firstSuperscript = false;
                    }
                    }
                    }

                    // Because SVG doesn't have the notion of subscript or superscript, we simply reduce the font-size and add
                    // a dy="shift" that simulate the subscript or superscript behavior.

                    if (style.IsSubscript())
                    {
                    // Subscripts move down by a quarter of the ascent and superscripts up by 0.45
                    // of it, both drawn at 75 percent of the size. For an ascent of 12 and size
                    // 10, a subscript gets dy=+3 at size 7.5.
                    yPos = f.AscentPixel * translator.graphics.Font.BASE_LINE_SUBSCRIPT_PERCENT;
                        fontSize *= FONT_SIZE_PERCENT;
                        if (element.HasAttribute("dy"))
                        {
                            // A reversal dy already set above is combined with the new shift, so a
                            // superscript that directly follows a subscript nets both moves.
                            double pos = Double.Parse(element.GetAttribute("dy"));
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(pos + yPos));
                        }
                        else
                        {
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(yPos));
                        }
                        firstSubscript = true;
                    }
                    if (style.IsSuperscript())
                    {
                        yPos = f.AscentPixel * translator.graphics.Font.BASE_LINE_SUPERSCRIPT_PERCENT;
                        fontSize *= FONT_SIZE_PERCENT;
                        if (element.HasAttribute("dy"))
                        {
                            double pos = Double.Parse(element.GetAttribute("dy"));
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(pos - yPos));
                        }
                        else
                        {
                            element.SetAttribute("dy", SvgFormatting.FormatCoordinate(-yPos));
                        }
                        firstSuperscript = true;
                    }

                    element.SetAttribute("font-size", fontSize.ToString());
                    // The outline and shadow flags are reset after each piece, so they apply only
                    // to the piece whose style set them.
                    if (hasOutlinedText)
                    {
                        // In case of an outlined text, set the text to 'invisible' and render only the
                        // (colored) outline.
                        element.SetAttribute("fill", DISPLAY_NONE);
                        element.SetAttribute("stroke", colorStr.ToString());
                        element.SetAttribute("stroke-width", "0.1");
                    }
                    else
                    {
                        element.SetAttribute("fill", colorStr.ToString());
                    }

                    if (hasShadowedText)
                    {
                        if (tspanShadow == null)
                        {
                            tspanShadow = parentDocument.CreateElement("tspan", parentDocument.NamespaceURI);
                            // The shadow run is offset by half a unit down and to the right of the
                            // text's point.
                            tspanShadow.SetAttribute("x", SvgFormatting.FormatCoordinate(t.GetPoint().X + 0.5));
                            tspanShadow.SetAttribute("y", SvgFormatting.FormatCoordinate(t.GetPoint().Y + 0.5));
                        }

                        // The shadow copies the piece's font, size and dy, then swaps the color
                        // for gray.
                        XmlElement elementClone = (XmlElement)element.CloneNode(true);
                        elementClone.RemoveAttribute("fill");

                        if (hasOutlinedText)
                        {
                            // In case of an outlined text, set the shadow text to 'invisible' and render only the
                            // (colored) outline.
                            elementClone.SetAttribute("fill", DISPLAY_NONE);
                            elementClone.SetAttribute("stroke", "gray");
                            elementClone.SetAttribute("stroke-width", "0.1");
                        }
                        else
                        {
                            elementClone.SetAttribute("fill", "gray");
                        }

                        XmlText tShadow = parentDocument.CreateTextNode(WebUtility.HtmlDecode(@string));
                        elementClone.AppendChild(tShadow);
                        tspanShadow.AppendChild(elementClone);
                        hasShadowedText = false;
                    }

                    hasOutlinedText = false;

                    XmlText t1 = parentDocument.CreateTextNode(WebUtility.HtmlDecode(@string));
                    element.AppendChild(t1);
                    textElement.AppendChild(element);
                }

                // The shadow tspan is appended after the run's visible pieces, so it is painted on
                // top of them.
                if (tspanShadow != null)
                {
                    textElement.AppendChild(tspanShadow);
                }
            }
            group.AppendChild(textElement);

            return (group);
        }
    }
}
