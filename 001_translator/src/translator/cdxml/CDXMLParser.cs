using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using translator.sources;
using translator.sources.impl;
using translator.processors;
using translator.utils;
using translator.processors.cdxml;
using translator.cdxml.dom;
using translator.cddom.properties;
using StringUtils = translator.utils.StringUtils;

namespace translator.cdxml
{
    /// <summary>
    /// CDXMLParser parses a CDXML file into an intermediate format
    /// </summary>
    public class CDXMLParser : IParser
    {
        #region Class constants
        /// <value>DTD_URL is the url of the DTD file used to validate the parsed CDXML file.</value>
        private const string DTD_URL = "http://www.lanvetec.com/xml/cdxml.dtd";
        /// <value> 
        /// DEFAULT_ARROWHEAD_TYPE is used by the graphic element to set the default ArrowheadType.
        /// Undefined ArrowheadType was crashing the transformations of the new orbital model.
        /// In the future, the ArrowheadType will not be defined, and graphic will most likely
        /// be obsolete
        /// </value>
        private const string DEFAULT_ARROWHEAD_TYPE = "Solid";
        /// <value>
        /// Used to calculate ArrowheadWidth. The CDX file gives HeadSize and CenterSize.
        /// Previously parsed ChemDraw 9 files use width, which is equal to HeadSize * 0.25,
        /// and CenterSize, which is equal to HeadSize.
        /// This is necessary when HeadSize is defined, but ArrowheadWidth is not.
        /// </value>
        private const double ARROW_HEAD_WIDTH_PROPORTION = 0.25;
        /// <value>
        /// Used to calculate ArrowheadCenterSize. The CDX file gives HeadSize and CenterSize.
        /// This is necessary when HeadSize is defined, but ArrowheadCenterSize is not.
        /// </value>
        private const double ARROW_HEAD_CENTER_SIZE_PROPORTION = 0.875;
        /// <value>
        /// DEFAULT_GRAPHIC_ARROW_SHAFT_SPACING is used to set ArrowShaftSpacing to a value that
        /// matches the previously parsed ChemDraw 9 values of 300.
        /// </value>
        private const string DEFAULT_GRAPHIC_ARROW_SHAFT_SPACING = "300";
        /// <value>
        /// NEW_LINE serves the purpose of having a unique string that isn't likely to be in the
        /// data.  This will break TextElements that are too long for their supplied bounding boxes.
        /// </value>
        private const string NEW_LINE = "\n";
        /// <value> BOUNDINGBOX_LEFT is used to represent the left section of the bounding box array. </value>
        private const int BOUNDINGBOX_LEFT = 0;
        /// <value> BOUNDINGBOX_TOP is used to represent the top section of the bounding box array. </value>
        private const int BOUNDINGBOX_TOP = 1;
        /// <value> BOUNDINGBOX_RIGHT is used to represent the right section of the bounding box array. </value>
        private const int BOUNDINGBOX_RIGHT = 2;
        /// <value> BOUNDINGBOX_BOTTOM is used to represent the bottom section of the bounding box array. </value>
        private const int BOUNDINGBOX_BOTTOM = 3;
        /// <value> DEFAULT_LINE_WIDTH is used when there is no Line Width given in the translated CDXMLFile. </value>
        private const string DEFAULT_LINE_WIDTH = "1.0";
        /// <value> DEFAULT_BOLD_WIDTH is used when there is no Bond Width given in the translated CDXMLFile. </value>
        private const string DEFAULT_BOLD_WIDTH = "4.0";
        /// <value> DEFAULT_BOND_SPACING is used when there is no Bond Spacing given in the translated CDXMLFile. </value>
        private const string DEFAULT_BOND_SPACING = "12.0";
        /// <value> DEFAULT_HASH_SPACING is used when there is no Hash Spacing given in the translated CDXMLFile. </value>
        private const string DEFAULT_HASH_SPACING = "2.7";
        /// <value> DEFAULT_MARGIN_WIDTH is used when there is no Margin Width given in the translated CDXMLFile. </value>
        private const string DEFAULT_MARGIN_WIDTH = "2.0";
        /// <value> DEFAULT_LABEL_SIZE is used when there is no Label Size given in the translated CDXMLFile. </value>
        private const string DEFAULT_LABEL_SIZE = "10";
        /// <value> DEFAULT_FONT_NAME is used when there is no fonts.Font Name given in the translated CDXMLFile. </value>
        private const string DEFAULT_FONT_NAME = "Arial";
        /// <value> DEFAULT_STRING_CHAR_SET is used when the StringNode does not have a Charset Property. </value>
        private const string DEFAULT_STRING_CHAR_SET = "iso-8859-1";
        /// <value> DEFAULT_TEXT_VISIBLE is used when the the visible property is not explicitly stated.
        /// This is the case for symbols.
        /// From ChemDraw:
        /// <quote>
        /// If HideImplicitHydrogen For A Fragment (not represented in chemical structure) It Doesn't Count.
        /// <br />
        /// It Is Quite Possible To Have Explicit Hydrogen On An Atom, And Hide It Anyway:  
        /// In That Case We'll Omit The Hide Property Because The Atom Geometry Is Ambiguous Without It,
        /// But The Specific Hydrogens Are Necessary To Describe The Structure,
        /// And This Atom Does Not Fall Through To Our SYMBOL Table. 
        /// <br />
        /// Primarily, This Will Be For Non-Carbon Atoms, But Some Symbols Use Explicit Hydrogens 
        /// To Distinguish Isomers (OPI For Example Had AtomG Labels For A While.)
        /// </quote>
        /// This means that for mad-grinding, we do not want to ignore symbols;
        /// the CaptionGenerator is responsible for handling symbol messages based on the
        /// visible property.
        /// Deprecated Because this File no longer is used in Mad-Grinding
        /// </value>
        private const string DEFAULT_TEXT_VISIBLE = "true";
        /// <value> NOT_VISIBLE is used to quickly determine the visibility of certain elements. </value>
        private const string NOT_VISIBLE = "no";
        ///<value> SGDATUM_NUMBER_OF_DIGITS is used to format the output string.</value>
        private const int SGDATUM_NUMBER_OF_DIGITS = 3;
        /// <value> DEFAULT_BOTTOM is used when the page size is not given. </value>
        private const double DEFAULT_BOTTOM = 720;
        /// <value> DEFAULT_RIGHT is used when the page size is not given. </value>
        private const double DEFAULT_RIGHT = 540;
        /// <value> BACKGROUND_COLOR is the ID used in ChemDraw to specify the document
        /// background color in the color table.</value>
        private static string BACKGROUND_COLOR = "2";
        /// <value> FOREGROUND_COLOR is the ID used in ChemDraw to specify the default
        /// color in the color table.</value>
        private static string FOREGROUND_COLOR = "3";
        /// <value> RGBA_BACKGROUND_COLOR is the hexadecimal RGB code for background color in CDXML 10.0 format</value>
        private static string RGBA_BACKGROUND_COLOR = "0xffffffff";
        /// <value> RGBA_FOREGROUND_COLOR is the hexadecimal RGB code for foreground color in CDXML 10.0 format</value>
        private static string RGBA_FOREGROUND_COLOR = "0xff000000";
        #endregion

        #region Class Variables

        /// <summary>
        /// Constructs a new CDXMLParser object and sets up a new CDXMLProcessorFactory. 
        /// </summary>
        public CDXMLParser()
            : base()
        {
            processorFactory = new CDXMLProcessorFactory();
        }

        #endregion

        #region IParser Implementation

        /// <summary>
        /// Sets the source for a parse of an XML.
        /// </summary>
        /// <value>
        /// Writes to the ISource object that is used as the source that 
        /// the data is read from.
        ///</value>
        public ISource Source
        {
            set { parseableSource = value; }
        }

        /// <summary>
        /// Returns the resulting parsed structure
        /// </summary>
        public ParsedStructure ParsedStructure
        {
            get { return resultingStructure; }
        }

        /// <summary>
        /// Gets the processor factory.
        /// </summary>
        /// <value>The processor factory.</value>
        public ProcessorFactory ProcessorFactory
        {
            get { return processorFactory; }
        }

        /// <summary>
        /// Gets the document properties.
        /// </summary>
        /// <value>The document properties.</value>
        public DocumentProperties DocumentProperties
        {
            get { return documentProperties; }
        }

        /// <summary>
        /// Gets the parsed structure.
        /// </summary>
        /// <value>The parsed structure.</value>
        public ParsedStructure Structure
        {
            get { return resultingStructure; }
        }

        #endregion

        #region Class Methods

        /// <summary> 
        /// Parses the source of a CDXML file.
        /// </summary>
        public void Parse()
        {
            // Every failure, including malformed XML, missing required attributes and bad numbers,
            // is written to standard error and rethrown as ParserException. Only a missing file
            // gets its own message.
            try {
                // Create the root node to deserialize using CDXML.cs
                // CDXML.cs is an XML.cs file which was autogenerated because it is a direct
                // mapping from the CDXML DTD. Here we are calling the CDXML root node which will
                // deserialize (read into object) the parseable source.
                // Note: We do not support Datafile and MSIndex
                serializer = new System.Xml.Serialization.XmlSerializer(
                    typeof(translator.cdxml.dom.CDXML));
                CDXML rootNode = null;

                System.Xml.XmlTextReader reader = null;
                // Only file and stream sources get a reader. Any other ISource leaves reader null
                // for Deserialize.
                if (parseableSource is FileImpl)
                {
                    reader = new System.Xml.XmlTextReader(
                        ((FileImpl)parseableSource).Name);
                } 
                else if (parseableSource is StreamImpl)
                {
                    reader = new System.Xml.XmlTextReader((StreamReader)parseableSource);
                }
                if (reader != null)
                {
                    // We need to say we want to keep the white spaces of the file being read.
                    reader.WhitespaceHandling = System.Xml.WhitespaceHandling.All;
                    /* Indicates whether to normalize line breaks and attribute values to 
                     * remove extra whitespace. 
                     */
                    reader.Normalization = true;

                    /* *
                     * No resolver is set, so the CDXML DTD and any other external
                     * resource is never fetched.
                     */
                    reader.XmlResolver = null;
                }

                rootNode = (CDXML)serializer.Deserialize(reader);
                // The structure is created only after deserialization succeeds, so a failed read
                // leaves the previous result in place.
                resultingStructure = new ParsedStructure();
                BuildStructure(rootNode);
            } catch (FileNotFoundException e) {
                translator.utils.ExceptionUtils.WriteStackTrace(e, System.Console.Error);
                throw new ParserException("File not found.");
            } catch (Exception e) {
                translator.utils.ExceptionUtils.WriteStackTrace(e, System.Console.Error);
                throw new ParserException("Unsupported file format.");
            }
        }

        /// <summary> 
        /// Builds the entire structure from the root node. Recursively
        /// parses each node that is not this node.
        /// </summary>
        private void BuildStructure(CDXML rootNode)
        {
            // Create a document element to hold document properties.
            documentProperties = new DocumentProperties();
            documentElement = new ParsedElement();

            // Set the initial bounding box of the document
            if (rootNode.BoundingBox != null) {
                string[] boundingBox = rootNode.BoundingBox.Split(' ');
                Point boundingBoxMinCoord =
                    new Point(double.Parse(boundingBox[BOUNDINGBOX_LEFT]),
                     double.Parse(boundingBox[BOUNDINGBOX_TOP]));
                double boundingBoxWidth = double.Parse(boundingBox[BOUNDINGBOX_RIGHT]) - boundingBoxMinCoord.X;
                double boundingBoxHeight = double.Parse(boundingBox[BOUNDINGBOX_BOTTOM]) - boundingBoxMinCoord.Y;
                BoundingBox boundingBoxObj =
                    new BoundingBox(boundingBoxMinCoord, boundingBoxWidth, boundingBoxHeight);
                this.documentProperties.BoundingBox = boundingBoxObj;
                documentElement.AddAttribute("BoundingBox", rootNode.BoundingBox);
            }

            // Clean up the environment by calling CleanUpEnvironment()
            environment = (CDXMLEnvironment) CDXMLEnvironment.Instance;
            // The environment is a shared singleton. Clearing it first keeps nodes, bonds and
            // attachment points from an earlier parse out of this one.
            environment.CleanUpEnvironment();
 
            // Obtain the Fonts and Colors Tables. Create References to these tables.
            CreateFontTable(rootNode);
            CreateColorTable(rootNode);
 
            // Get document attributes here
            // attributes: userName, interpretChemically, ShowAtomEnhancedStereo,
            // IgnoreWarnings, NumerationStyle, CaptionStyle, CaptionJustification,  
            // FractionalWidths, InterpretChemically, CaptionPosition, 
            documentProperties.BackgroundColor = CDXMLProcessor<CDXMLEnvironment>.ConvertColor(environment.BackgroundColor);

            // Get stylistic attribute defaults
            if (rootNode.LineWidth != null) {
                environment.LineWidth = double.Parse(rootNode.LineWidth);
            } else {
                environment.LineWidth = double.Parse(DEFAULT_LINE_WIDTH);
            }
            if (rootNode.BoldWidth != null) {
                environment.BoldWidth = double.Parse(rootNode.BoldWidth);
            } else {
                environment.BoldWidth = double.Parse(DEFAULT_BOLD_WIDTH);
            }
            if (rootNode.BondSpacing != null) {
                environment.BondSpacing = double.Parse(rootNode.BondSpacing);
            } else {
                environment.BondSpacing = double.Parse(DEFAULT_BOND_SPACING);
            }

            // BondLength has no default. A document without it makes double.Parse throw, and Parse
            // reports that as an unsupported file format.
            environment.BondLength = double.Parse(rootNode.BondLength);
            if (rootNode.HashSpacing != null) {
                environment.HashSpacing = double.Parse(rootNode.HashSpacing);
            } else {
                environment.HashSpacing = double.Parse(DEFAULT_HASH_SPACING);
            }
            if (rootNode.MarginWidth != null) {
                environment.MarginWidth = double.Parse(rootNode.MarginWidth);
            } else {
                environment.MarginWidth = double.Parse(DEFAULT_MARGIN_WIDTH);
            }
            if (rootNode.LabelSize != null) {
                environment.LabelFontSize = double.Parse(rootNode.LabelSize);
            } else {
                environment.LabelFontSize = double.Parse(DEFAULT_LABEL_SIZE);
            }
            if (rootNode.CaptionSize != null) {
                environment.CaptionFontSize = double.Parse(rootNode.CaptionSize);
            }
            captionFontIndex = rootNode.CaptionFont;
            if (captionFontIndex != null) {
                // A caption or label font id that is not in the font table throws
                // KeyNotFoundException here, which also ends the parse.
                environment.CaptionFont = fonts[captionFontIndex].name;
            }
            this.labelFontIndex = rootNode.LabelFont;
            if (this.labelFontIndex != null) {
                environment.LabelFont = fonts[this.labelFontIndex].name;
            } else {
                environment.LabelFont = DEFAULT_FONT_NAME;
            }
            environment.LabelFace = rootNode.LabelFace;
            environment.FileName = rootNode.Name;
            // Parse all pages using the parsePage function
            foreach (page rNode in rootNode.page) {
                resultingStructure.AddElement(ParsePage(rNode));
            }

            // Now that we know which bonds are joined and how, we can query that information
            // to calculate the bonds' mitering offsets.
            environment.CalculateBondMitering();
        }

        /// <summary>
        /// To Have Consistency across multiple nodes, we call a specialization of parseNode
        /// from within the traditional parse method. This designates the node as a Chemical
        /// Node, equivalent to calling a <code>structure</code> a <code>Chemical Structure</code>
        /// and giving it consistent properties which should be configured for both this and
        /// a sub structure like the node attachment.
        /// </summary>
        /// <param name="node">XML node resulting from deserialization of the source.</param>
        /// <param name="currentPage">The current page. This page will be updated to reflect the parsing of this node</param>
        /// <param name="fragmentId">The fragment id. This is given for various elements may wish
        /// to determine their context or grouping</param>
        /// <returns>a list containing all parsed elements from this node.</returns>
        private List<ParsedElement> ParseNode(n node, ParsedPage currentPage, string fragmentId)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            ParsedElement nodeTextLabel = null;
            ParsedElement chemicalNode = new ParsedElement();
            chemicalNode.Environment = environment;
            chemicalNode.Name = "N";
            chemicalNode.Id = node.id;
            chemicalNode.AddAttribute("P", node.p);
            if (node.Z != null) {
                chemicalNode.ZOrder = int.Parse(node.Z);
            }

            if (node.Items != null) {
                foreach (object o in node.Items) {
                    // Dealing with a TextElement, so parse accordingly.
                    if (o is t) {
                        t tNode = (t)o;
                        // The Texts are supposed to be displayed after the Chemical Node.
                        // Since current functionality makes it so that the text is
                        // drawn first, we need to push it up into the parsed chemical node
                        // to correct this defect.
                        nodeTextLabel = this.ParseText(tNode, node.Z, node)[0];
                        parsedElements.Add(nodeTextLabel);
                        nodeTextLabel = (ParsedElement)SetPageProperties(nodeTextLabel);
                    } else if (o is objecttag) {
                        // Object tags on a node get the node element as owner, so their text is
                        // placed just above the node's Z.
                        parsedElements.AddRange(ParseObjectTag((objecttag)o, chemicalNode));
                    }
                }
            }

            // Now we have obtained all the data we need to know whether the node is a hetero atom, if so
            // Has user specified labeldisplaytype
            // If so, what is the label and where it is located?
            // If not get the default label from the label font
            // Furthermore, Need to know where atom text label is
            // Form structures based on label[LabelType which will determine how we draw
            if (nodeTextLabel != null) {
                // The node's position is shifted by the current page offset before it is stored in
                // the environment.
                environment.AddN(SetPageOffset(node), nodeTextLabel);
            } else {
                environment.AddN(SetPageOffset(node));
            }

            // Continuing on, we need to get the HDot, HDash, NodeType and check for
            // ExternalConncetionPoints and AttachmentPoints
            if ((node.HDot != null && StringUtils.EqualsIgnoreCase(node.HDot, "Yes")) ||
                (node.HDash != null && StringUtils.EqualsIgnoreCase(node.HDash, "Yes")) ||
                (node.NodeType != null && (
                (StringUtils.EqualsIgnoreCase(node.NodeType, "ExternalConnectionPoint")) ||
                (StringUtils.EqualsIgnoreCase(node.NodeType, "VariableAttachment")) ||
                 StringUtils.EqualsIgnoreCase(node.NodeType, "MultiAttachment")))) {
                if (node.HDot != null) {
                    chemicalNode.AddAttribute("HDot", node.HDot);
                }
                if (node.HDash != null) {
                    chemicalNode.AddAttribute("HDash", node.HDash);
                }
                if (node.NodeType != null) {
                    chemicalNode.AddAttribute("NodeType", node.NodeType);
                }
                if (node.LineWidth != null) {
                    chemicalNode.AddAttribute("LineWidth", node.LineWidth);
                }
                chemicalNode.AddElement(ParseColor(node.fgRGBA, node.color));
                string connectionType = node.ExternalConnectionType;
                // This comparison is case-sensitive, unlike the one above. An
                // ExternalConnectionPoint in another letter case is kept, but it is not registered
                // as an attachment point.
                if (node.NodeType != null && node.NodeType.Equals("ExternalConnectionPoint")) {
                    // A missing or Unspecified connection type becomes Diamond.
                    if (connectionType == null || StringUtils.EqualsIgnoreCase (connectionType, "Unspecified")) {
                        connectionType = "Diamond";
                    }
                    chemicalNode.AddAttribute("ExternalConnectionType", connectionType);
                    this.environment.AddAttachmentPoint(fragmentId, chemicalNode);
                    if ((connectionType != null && StringUtils.EqualsIgnoreCase(connectionType,"Diamond")) || 
                        StringUtils.EqualsIgnoreCase(connectionType, "Star")) {
                        // This lookup requires a document label font. With none, fonts[null]
                        // throws.
                        translator.cdxml.dom.font f = fonts[this.labelFontIndex];
                        chemicalNode.AddAttribute("CharSet", f.charset);
                        if (StringUtils.EqualsIgnoreCase(connectionType, "Diamond")) {
                            chemicalNode.AddAttribute("Font", f.name);
                        }
                    }
                    // Star and Wavy points are also registered as floating attachments by node id.
                    if ((connectionType != null && StringUtils.EqualsIgnoreCase(connectionType,"Star")) ||
                        StringUtils.EqualsIgnoreCase(connectionType, "Wavy")) {
                        environment.AddFloatingAttachmentPoint(node.id);
                    }
                }
                parsedElements.Add(chemicalNode);
            }
            return parsedElements;
        }

        /// <summary>
        /// Parses the color (rgb-32) for for an XML element.
        /// </summary>
        /// <param name="hexRGBAColor">Hexadecimal RGB-32 string.</param>
        /// <param name="color">A color table id which indicates the index of the color into 
        /// the color table.</param>
        /// <returns>A parsed element ready to be validated and then rendered.  RGB-32
        /// is translated into RGB-24.  If no color is specified it defaults to the foreground color</returns>
        private ParsedElement ParseColor(string hexRGBAColor, string color)
        {
            ParsedElement parsedElement = null;
            // Order of precedence dictated by ChemDraw to have hex components supercede the Color Attributes.
            if (hexRGBAColor != null) {
                // Convert the Color from Hex and set it as the ParsedObject's COLOR attribute.
                parsedElement = ParseHexadecimalRgbColor(hexRGBAColor);
            } else {
                translator.cdxml.dom.color colorNode = null;
                if (color != null && colors.ContainsKey(color)) {
                    colorNode = colors[color];
                }
                parsedElement = ParseColorFromTable(colorNode);
            }
            return parsedElement;
        }
        
        /// <summary>
        /// Converts the hexadecimal color value into its red, green, blue and alpha components.
        /// </summary>
        /// <param name="hexRGBColor">The RGB Color in string format.</param>
        /// <returns>A parsed element, which will hold(contain) the RGB value of the color.
        /// </returns>
        private ParsedElement ParseHexadecimalRgbColor(string hexRGBColor)
        {
            ParsedElement colorElement = new ParsedElement();
            colorElement.Id = "Color";
            colorElement.Name = "Color";
            // The string is shaped "0xAABBGGRR"; each component is read from its pair of hex digits.
            string red = int.Parse(hexRGBColor.Substring(8, 2), System.Globalization.NumberStyles.HexNumber).ToString();
            string green = int.Parse(hexRGBColor.Substring(6, 2), System.Globalization.NumberStyles.HexNumber).ToString();
            string blue = int.Parse(hexRGBColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber).ToString();
            string alpha = int.Parse(hexRGBColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber).ToString();
            colorElement.AddAttribute("Red", red);
            colorElement.AddAttribute("Green", green);
            colorElement.AddAttribute("Blue", blue);
            colorElement.AddAttribute("Alpha", alpha);
            return colorElement;
        }
        
        /// <summary>
        /// Converts a color from the CDXML color table.
        /// </summary>
        /// <param name="colorNode">The Color Node from the color table.</param>
        /// <returns>A color element; the foreground color if no color node is given.</returns>
        private ParsedElement ParseColorFromTable(color colorNode)
        {
            ParsedElement colorbaseElement = new ParsedElement();
            colorbaseElement.Id = "Color";
            colorbaseElement.Name = "Color";
            // this sections calculates the integer representation of each color setting and sets it.
            if (colorNode == null) {
                // The shared foreground element from the environment is returned itself, so every
                // uncoloured element shares one instance. The fresh element built above is
                // discarded.
                colorbaseElement = environment.ForegroundColor;
            } else {
                // Table components are fractions from 0 to 1, scaled to 0-255 and truncated, not
                // rounded. Example: r="0.5" gives 127. Alpha is always 1 for table colours, while
                // hex colours carry 0-255 alpha.
                colorbaseElement.AddAttribute("Red", ((int) (double.Parse(colorNode.r) * 255.0)).ToString()); 
                colorbaseElement.AddAttribute("Green", ((int) (double.Parse(colorNode.g) * 255.0)).ToString()); 
                colorbaseElement.AddAttribute("Blue", ((int) (double.Parse(colorNode.b) * 255.0)).ToString()); 
                colorbaseElement.AddAttribute("Alpha", Convert.ToString(1));
            }
            return colorbaseElement;
        }

        /// <summary>
        /// Parses a fragment.
        /// </summary>
        /// <param name="fragmentNode">The fragment node.</param>
        /// <param name="currentPage">The page being parsed.</param>
        private void ParseFragment(translator.cdxml.dom.fragment fragmentNode, ParsedPage currentPage)
        {
            List<ParsedElement> textLabelsToMoveToEnd = new List<ParsedElement>();

            // queue of all nodes in fragment
            foreach (Object o in fragmentNode.Items) {
                // is a node, parse as such and add it to the elements
                if (o is translator.cdxml.dom.n) {
                    List<ParsedElement> nodes = ParseNode((n)o, currentPage, fragmentNode.id);
                    foreach (ParsedElement node in nodes) {
                        // is a text node, page offsets accordingly
                        if (StringUtils.EqualsIgnoreCase(node.Name, "T")) {
                            currentPage.InsertElement(SetPageProperties(node));
                        } else { // adds element and ignores the default node Text setting, which we handle for all labels
                            currentPage.AddElement(SetPageProperties(node));
                        }
                    }
                }
                    // is a bond, parse as such and add it to the elements
                else if (o is b) {
                    b bondNode = (b)o;
                    // Bonds with no Z fall back to the page's Z plus one.
                    ParsedElement bond = ParseBond(bondNode, currentPage.ZOrder);
                    currentPage.AddElement(SetPageProperties(bond));
                    if (bondNode.Items != null) {
                        foreach (object bondItem in bondNode.Items) {
                            if (bondItem is objecttag) {
                                objecttag objectTag = (objecttag)bondItem;
                                List<ParsedElement> parsedElements = ParseObjectTag(objectTag, bond);
                                foreach (ParsedElement parsedElement in parsedElements) {
                                    // Tags on a bond are owned by the bond and are inserted like
                                    // text.
                                    currentPage.InsertElement(SetPageProperties(parsedElement));
                                }
                            }
                        }
                    }
                }
                    // is a curve, parse as such and add it to the elements
                else if (o is curve) {
                    ParsedElement curveElement = ParseCurve((curve)o);
                    currentPage.AddElement(SetPageProperties(curveElement));
                }
                    // is a graphic, parse as such and add it to the elements
                else if (o is translator.cdxml.dom.graphic) {
                    // Attempt to parse the graphic, if it is unsupported, catch the elementNotSupportedException
                    try {
                        ParsedElement graphicElement = ParseGraphic((translator.cdxml.dom.graphic)o, currentPage);
                        currentPage.AddElement(SetPageProperties(graphicElement));
                    } catch (ElementNotSupportedException) {
                        // graphic was not supported, ignore it
                    }
                }
                    // is an object tag, parse it and set it accordingly
                else if (o is objecttag) {
                    List<ParsedElement> parsedElements = ParseObjectTag((objecttag)o, null);
                    foreach (ParsedElement parsedElement in parsedElements) {
                        currentPage.AddElement(SetPageProperties(parsedElement));
                    }
                }
                    // is a text node, parse as such and add it to the elements at the end
                else if (o is t) {
                    foreach (ParsedElement pElement in (ParseText((t)o, null))) {
                        currentPage.InsertElement(SetPageProperties(pElement));
                    }
                }
            }
            // add all text nodes to the end
            foreach (ParsedElement textLabel in textLabelsToMoveToEnd) {
                List<ParsedElement> joinedBonds = environment.GetJoinedBonds(textLabel.Id);
                int textZ = textLabel.ZOrder;
                int maxZ = textZ;
                foreach (ParsedElement jb in joinedBonds) {
                    int bondZ = jb.ZOrder;
                    if (bondZ > maxZ) {
                        maxZ = bondZ;
                    }
                }
                int newZ = maxZ + 1;
                if (maxZ > textZ) {
                    textLabel.ZOrder = newZ;
                }
            }
        }

        /// <summary>
        /// Parses a group node.
        /// </summary>
        /// <param name="groupNode">The group node.</param>
        /// <param name="currentPage">The page being parsed.</param>
        private void ParseGroup(translator.cdxml.dom.group groupNode, ParsedPage currentPage)
        {
            // queue of nodes within group
            foreach (Object node in groupNode.Items) {
                // is a fragment node, parse as such and add it to the elements
                if (node is translator.cdxml.dom.fragment) {
                    ParseFragment((translator.cdxml.dom.fragment)node, currentPage);
                }
                    // is a group node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.group) {
                    ParseGroup((translator.cdxml.dom.group)node, currentPage);
                }
                    // is a curve node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.curve) {
                    currentPage.AddElement(SetPageProperties(ParseCurve((translator.cdxml.dom.curve)node)));
                }
                    // is a graphic node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.graphic) {
                    // Attempt to parse the graphic, if it is unsupported, catch the elementNotSupportedException
                    try {
                        translator.cdxml.dom.graphic graphic = (translator.cdxml.dom.graphic)node;
                        // Graphics superseded by an arrow are skipped inside groups. They are not
                        // set aside, so CheckUnparsedElements does not see them either.
                        if (graphic.SupersededBy == null) {
                            currentPage.AddElement(SetPageProperties(ParseGraphic(graphic, currentPage)));
                        }
                    } catch (ElementNotSupportedException) {
                        // graphic was unsupported, ignore it.
                    }
                }
                    // is an arrow node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.arrow) {
                    currentPage.AddElement(SetPageProperties(ParseArrow((translator.cdxml.dom.arrow)node)));
                }
                    // is a text node, parse as such and add it to the elements
                else if (node is t) {
                    translator.cdxml.dom.t textNode = (t)node;
                    foreach (ParsedElement pElement in (ParseText(textNode, null))) {
                        currentPage.InsertElement(SetPageProperties(pElement));
                    }
                }
                    // is an objecttag node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.objecttag) {
                    List<ParsedElement> parsedElements;
                    parsedElements = ParseObjectTag((translator.cdxml.dom.objecttag)node, null);
                    foreach (ParsedElement pElement in parsedElements) {
                        currentPage.AddElement(SetPageProperties(pElement));
                    }
                }
                    // is an alternative group of nodes, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.altgroup) {
                    List<ParsedElement> parsedElements;
                    parsedElements = ParseAlternativeGroup((translator.cdxml.dom.altgroup)node, currentPage);
                    foreach (ParsedElement pElement in parsedElements) {
                        currentPage.AddElement(SetPageProperties(pElement));
                    }
                }
                   // is a spectral node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.spectrum) {
                    List<ParsedElement> parsedElements;
                    parsedElements = ParseSpectrum((translator.cdxml.dom.spectrum)node);
                    foreach (ParsedElement pElement in parsedElements) {
                        currentPage.AddElement(SetPageProperties(pElement));
                    }
                }
                   // is a Plasmid Map Element Node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.plasmidmap) {
                    List<ParsedElement> parsedElements;
                    parsedElements = ParsePlasmidmap((translator.cdxml.dom.plasmidmap)node, currentPage);
                    foreach (ParsedElement pElement in parsedElements) {
                        currentPage.AddElement(SetPageProperties(pElement));
                    }
                }
                    // is a Reaction Logic Node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.rlogic) {
                    currentPage.AddElement(SetPageProperties(ParseRLogic((translator.cdxml.dom.rlogic)node)));
                }
                    // is a BioShape node, parse as such and add it to the elements
                else if (node is translator.cdxml.dom.bioshape) {
                    currentPage.AddElement(SetPageProperties(ParseBioShape((translator.cdxml.dom.bioshape)node)));
                }
            }
        }

        /// <summary>
        /// Creates the font table.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        private void CreateFontTable(translator.cdxml.dom.CDXML rootNode)
        {
            fonts.Clear();
            translator.cdxml.dom.fonttable fontTable = rootNode.fonttable;
            if (fontTable != null) {
                foreach (translator.cdxml.dom.font f in fontTable.font) {
                    fonts.Add(f.id, f);
                }
            }
        }

        /// <summary>
        /// Creates the color table.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        private void CreateColorTable(translator.cdxml.dom.CDXML rootNode)
        {
            colors.Clear();
            translator.cdxml.dom.colortable colorTable = rootNode.colortable;
            // assign each color with its id in the hashtable
            if (rootNode.colortable != null) {

                // Colour table ids start at 2, so the first entry is stored under "2" and the
                // second under "3". These are the background and foreground ids read just below. A
                // table with fewer than two colours makes those lookups throw.
                for (int i = 2; i < colorTable.color.Length + 2; i++) {
                    colors.Add(i.ToString(), colorTable.color[i - 2]);
                }
                // Figure out which colors we're using for background and foreground.
                environment.BackgroundColor = ParseColorFromTable(colors[BACKGROUND_COLOR]);
                environment.ForegroundColor = ParseColorFromTable(colors[FOREGROUND_COLOR]);
            } else {
                // Default the Foreground/Background colors to a hexadecimal RGB color.
                environment.BackgroundColor = ParseHexadecimalRgbColor(RGBA_BACKGROUND_COLOR);
                environment.ForegroundColor = ParseHexadecimalRgbColor(RGBA_FOREGROUND_COLOR);
            }
        }

        /// <summary>
        /// Parses a tlcplate node.
        /// </summary>
        /// <param name="tlcPlateNode">The tlcplate node.</param>
        /// <param name="currentPage">The page being parsed.</param>
        /// <returns>parsed element with all necessary data</returns>
        private ParsedElement ParseTLCPlate(tlcplate tlcPlateNode, ParsedPage currentPage)
        {
            ParsedElement tlcPlateElement = new ParsedElement();
            tlcPlateElement.Id = tlcPlateNode.id;
            tlcPlateElement.Environment = environment;
            tlcPlateElement.Name = "TLCPlate";
            // add all attributes
            tlcPlateElement.AddAttribute("BottomLeft", tlcPlateNode.BottomLeft);
            tlcPlateElement.AddAttribute("BottomRight", tlcPlateNode.BottomRight);
            tlcPlateElement.AddAttribute("TopRight", tlcPlateNode.TopRight);
            tlcPlateElement.AddAttribute("TopLeft", tlcPlateNode.TopLeft);
            tlcPlateElement.AddAttribute("OriginFraction", tlcPlateNode.OriginFraction);
            tlcPlateElement.AddAttribute("SolventFrontFraction", tlcPlateNode.SolventFrontFraction);
            if (tlcPlateNode.color != null) {
                tlcPlateElement.AddAttribute("Color", tlcPlateNode.color);
            }

            // add ZOrder
            tlcPlateElement.ZOrder = int.Parse(tlcPlateNode.Z);
            tlcPlateElement.AddAttribute("BoundingBox", tlcPlateNode.BoundingBox);
            tlcPlateElement.AddElement(ParseColor(tlcPlateNode.fgRGBA, tlcPlateNode.color));

            // set TLC Plate default attributes
            if (tlcPlateNode.ShowBorders != null) {
                tlcPlateElement.AddAttribute("ShowBorders", tlcPlateNode.ShowBorders);
            }
            if (tlcPlateNode.ShowOrigin != null) {
                tlcPlateElement.AddAttribute("ShowOrigin", tlcPlateNode.ShowOrigin);
            }
            if (tlcPlateNode.ShowSideTicks != null) {
                tlcPlateElement.AddAttribute("ShowSideTicks", tlcPlateNode.ShowSideTicks);
            }
            if (tlcPlateNode.ShowSolventFront != null) {
                tlcPlateElement.AddAttribute("ShowSolventFront", tlcPlateNode.ShowSolventFront);
            }
            if (tlcPlateNode.Transparent != null) {
                tlcPlateElement.AddAttribute("Transparent", tlcPlateNode.Transparent);
            }
            if (tlcPlateNode.LineWidth != null) {
                tlcPlateElement.AddAttribute("LineWidth", tlcPlateNode.LineWidth);
            } else {
                tlcPlateElement.AddAttribute("LineWidth", environment.LineWidth.ToString());
            }
            if (tlcPlateNode.BoldWidth != null) {
                tlcPlateElement.AddAttribute("BoldWidth", tlcPlateNode.BoldWidth);
            } else {
                tlcPlateElement.AddAttribute("BoldWidth", environment.BoldWidth.ToString());
            }
            if (tlcPlateNode.HashSpacing != null) {
                tlcPlateElement.AddAttribute("HashSpacing", tlcPlateNode.HashSpacing);
            } else {
                tlcPlateElement.AddAttribute("HashSpacing", environment.HashSpacing.ToString());
            }
            int lineOrder = 0;
            // go through lane and parse spots
            foreach (object o in tlcPlateNode.Items) {
                if (o is tlclane) {
                    tlclane node = (tlclane)o;
                    ParsedElement laneElement = new ParsedElement();
                    laneElement.Id = node.id;
                    laneElement.Name = "TLCLane";
                    // Lanes are numbered 0, 1, 2… in document order. The counter goes up only for
                    // lanes.
                    laneElement.AddAttribute("TlcSpotOrder", lineOrder.ToString());
                    lineOrder++;
                    foreach (object o2 in node.Items) {
                        if (o2 is tlcspot) {
                            // iterated through the spots and ecxtracted all spot information
                            tlcspot spotNode = (tlcspot)o2;
                            ParsedElement spotElement = new ParsedElement();
                            spotElement.Id = spotNode.id;
                            spotElement.Name = "TLCSpot";
                            if (spotNode.CurveType != null) {
                                spotElement.AddAttribute("CurveType", spotNode.CurveType);
                            }
                            spotElement.AddAttribute("Rf", spotNode.Rf);
                            spotElement.AddAttribute("Height", spotNode.Height);
                            spotElement.AddAttribute("Width", spotNode.Width);
                            spotElement.AddAttribute("Tail", spotNode.Tail);
                            spotElement.AddElement(ParseColor(spotNode.fgRGBA, spotNode.color));

                            // find the Rf depending on the ShowRf attribute
                            if (spotNode.Items != null) {
                                foreach (object o3 in spotNode.Items) {
                                    if (o3 is objecttag) {
                                        if (spotNode.ShowRf != null && StringUtils.EqualsIgnoreCase(spotNode.ShowRf, "yes")) {
                                            objecttag objectTag = (objecttag)o3;
                                            foreach (ParsedElement pElement in ParseObjectTag(objectTag, tlcPlateElement)) {
                                                // Rf labels are prefixed with the spot id. They are
                                                // added to the spot and to the page, and only when
                                                // ShowRf is yes.
                                                pElement.Id = spotNode.id + pElement.Id;
                                                spotElement.AddElement(pElement);
                                                currentPage.AddElement(SetPageProperties(pElement));
                                            }
                                        }
                                    } else if (o3 is embeddedobject) {
                                        embeddedobject embeddedObject = (embeddedobject)o3;
                                        // The image id combines the plate, lane and spot ids so
                                        // that images from different spots do not share a file
                                        // name.
                                        string embededObjectId = tlcPlateNode.id + "_" + node.id + "_" + spotNode.id;
                                        ParsedElement image = ParseEmbeddedObject(embeddedObject, embededObjectId, true);
                                        // A spot with an embedded image is renamed Image. The
                                        // image is added to the page without page offsets.
                                        spotElement.Name = "Image";
                                        spotElement.AddElement(image);
                                        currentPage.AddElement(image);
                                    }
                                }
                            }
                            laneElement.AddElement(spotElement);
                        }
                    }
                    tlcPlateElement.AddElement(laneElement);
                }
            }
            return tlcPlateElement;
        }
        
        /// <summary>
        /// Underscores the filename for embedded objects only.
        /// </summary>
        /// <returns>A filename that replaces all white spaces with underscores.</returns>
        private string UnderscoreFileName()
        {
            StringBuilder underscoreFileBuilder = new StringBuilder();
            string fileName;
            // Only the last extension is removed, and spaces become underscores. Example: "my
            // file.v2.cdxml" gives "my_file.v2".
            if (environment.FileName.Contains(".")) {
                fileName = environment.FileName.Substring(0, environment.FileName.LastIndexOf('.'));
            } else {
                fileName = environment.FileName;
            }
            string[] splitName = fileName.Split(' ');
            underscoreFileBuilder.Append(splitName[0]);
            for (int i = 1; i < splitName.Length; i++) {
                underscoreFileBuilder.Append('_');
                underscoreFileBuilder.Append(splitName[i]);
            }
            return underscoreFileBuilder.ToString();
        }

        /// <summary>
        /// Parses an embedded object.
        /// </summary>
        /// <param name="embeddedObject">The embedded object.</param>
        /// <param name="id">The id.</param>
        /// <param name="bound">if set to <c>true</c> [bound].</param>
        /// <returns>a parsed element with all necessary attributes</returns>
        private ParsedElement ParseEmbeddedObject(embeddedobject embeddedObject, string id, bool bound)
        {
            ParsedElement embeddedObjectParsedElement;
            if (bound) {
                // Images bound to a TLC spot use the bound-object type. Free images get the
                // environment instead.
                embeddedObjectParsedElement = new ParsedBoundObject();
            } else {
                embeddedObjectParsedElement = new ParsedElement();
                embeddedObjectParsedElement.Environment = environment;
            }
            embeddedObjectParsedElement.Name = "EmbeddedObject";
            embeddedObjectParsedElement.Id = id;
            string outputFileName = UnderscoreFileName();
            // The image file name is the source name with spaces underscored, then "_" and the
            // element id.
            outputFileName += "_" + id;
            if (embeddedObject.BoundingBox != null) {
                embeddedObjectParsedElement.AddAttribute("BoundingBox", embeddedObject.BoundingBox);
            }
            if (embeddedObject.Z != null) {
                embeddedObjectParsedElement.ZOrder = int.Parse(embeddedObject.Z);
            }
            if (embeddedObject.RotationAngle != null) {
                embeddedObjectParsedElement.AddAttribute("RotationAngle", embeddedObject.RotationAngle);
            }
            // find image file type
            string imageByteString = null;
            string imageFilename = null;
            // When several formats are present, the first in this order wins: JPEG, GIF, PNG,
            // TIFF, BMP, WMF, EMZ.
            if (embeddedObject.JPEG != null) {
                imageFilename = outputFileName + ".jpg";
                imageByteString = embeddedObject.JPEG;
            } else if (embeddedObject.GIF != null) {
                imageFilename = outputFileName + ".gif";
                imageByteString = embeddedObject.GIF;
            } else if (embeddedObject.PNG != null) {
                imageFilename = outputFileName + ".png";
                imageByteString = embeddedObject.PNG;
            } else if (embeddedObject.TIFF != null) {
                imageFilename = outputFileName + ".tif";
                imageByteString = embeddedObject.TIFF;
            } else if (embeddedObject.BMP != null) {
                imageFilename = outputFileName + ".bmp";
                imageByteString = embeddedObject.BMP;
            } else if (embeddedObject.WindowsMetafile != null) {
                imageFilename = outputFileName + ".wmf";
                imageByteString = embeddedObject.WindowsMetafile;
            } else if (embeddedObject.CompressedEnhancedMetafile != null) {
                imageFilename = outputFileName + ".emz";
                imageByteString = embeddedObject.CompressedEnhancedMetafile;
            }
            if (imageFilename != null) {
                embeddedObjectParsedElement.AddAttribute("ImageName", imageFilename);
            }
            // ImageBytes is added even when no known format was found. In that case its value is
            // null and no ImageName is set.
            embeddedObjectParsedElement.AddAttribute("ImageBytes", imageByteString);
            return embeddedObjectParsedElement;
        }
    
        /// <summary>
        /// Parses a bond node.
        /// </summary>
        /// <param name="bondNode">The bond node.</param>
        /// <param name="parentZorder">The parent node's ZOrder.</param>
        /// <returns>ParsedElement a parsed bond</returns>
        private ParsedElement ParseBond(b bondNode, int parentZorder)
        {
            ParsedElement bondElement = new ParsedElement();
            bondElement.Environment = environment;
            bondElement.Id = bondNode.id;
            bondElement.AddAttribute("B", bondNode.B);
            bondElement.AddAttribute("E", bondNode.E);
            // Set the connectivity.
            if (bondNode.Connectivity.ToString().Equals("Bridged")) {
                bondElement.AddAttribute("Connectivity", "Bridged");
            } else if (bondNode.Connectivity.ToString().Equals("Linear")) {
                bondElement.AddAttribute("Connectivity", "Linear");
            } else if (bondNode.Connectivity.ToString().Equals("Staggered"))
                bondElement.AddAttribute("Connectivity", "Staggered");
            else {
                bondElement.AddAttribute("Connectivity", "Unspecified");
            }
            // set the Z order unless there is no z order attribute. Then we set it to 1 + parent z order
            if (bondNode.Z != null) {
                bondElement.ZOrder = int.Parse(bondNode.Z);
            } else {
                // A bond without Z is drawn just above its container, at parent + 1. ParseFragment
                // passes the page's Z here.
                bondElement.ZOrder = parentZorder + 1;
            }
            if (bondNode.CrossingBonds != null) {
                bondElement.AddAttribute("CrossingBonds", bondNode.CrossingBonds);
            }
            // BeginAttach is recorded only for bonds with Unspecified connectivity. EndAttach is
            // always kept.
            if (bondNode.BeginAttach != null && bondNode.Connectivity.ToString().Equals("Unspecified")) {
                bondElement.AddAttribute("BeginAttach", bondNode.BeginAttach);
            }
            if (bondNode.EndAttach != null) {
                bondElement.AddAttribute("EndAttach", bondNode.EndAttach);
            }
            string display = bondNode.Display.ToString();
            string display2 = bondNode.Display2.ToString();
            bondElement.AddAttribute("Display", display);
            if (display2 != null) {
                bondElement.AddAttribute("Display2", display2);
            }
            // Bold and both wedge displays share the solid bond name. The Display attribute still
            // tells them apart.
            if (display == null || display.Equals("Bold") || display.Equals("WedgeBegin") || 
                display.Equals("WedgeEnd"))
                bondElement.Name = "SolidBond";
            else if (display.Equals("WedgedHashBegin")) {
                bondElement.Name = "WedgedHashBeginBond";
            } else if (display.Equals("WedgedHashEnd")) {
                bondElement.Name = "WedgedHashEndBond";
            } else if (display.Equals("Hash")) {
                bondElement.Name = "HashBond";
            } else if (display.Equals("HollowWedgeBegin") || display.Equals("HollowWedgeEnd")) {
                bondElement.Name = "HollowWedgeBond";
            } else if (display.Equals("Dash")) {
                bondElement.Name = "DashBond";
            } else if (display.Equals("Wavy")) {
                // A wavy bond of order 2 has its own name.
                if (bondNode.Order != null && bondNode.Order.Equals("2")) {
                    bondElement.Name = "Wavy2Bond";
                } else {
                    bondElement.Name = "WavyBond";
                }
            } else {
                bondElement.Name = "SolidBond";
            }
            // get bond spacing otherwise set it to the default
            if (bondNode.BondSpacing == null && bondNode.BondSpacingAbs == null) {
                bondElement.AddAttribute("BondSpacing", environment.BondSpacing.ToString());
            } else {
                // Relative BondSpacing takes priority over BondSpacingAbs. When both are absent,
                // the document spacing is used.
                if (bondNode.BondSpacing != null) {
                    bondElement.AddAttribute("BondSpacing", bondNode.BondSpacing);
                } else {
                    bondElement.AddAttribute("BondSpacing", bondNode.BondSpacingAbs);
                }
            }
            // get the hash spacing otherwise set it to the default
            if (bondNode.HashSpacing == null) {
                bondElement.AddAttribute("HashSpacing", environment.HashSpacing.ToString());
            } else {
                bondElement.AddAttribute("HashSpacing", bondNode.HashSpacing);
            }
            // get the line width otherwise set it to default
            if (bondNode.LineWidth == null) {
                bondElement.AddAttribute("LineWidth", environment.LineWidth.ToString());
            } else {
                bondElement.AddAttribute("LineWidth", bondNode.LineWidth);
            }
            // get the bold width otherwise set it to the default
            if (bondNode.BoldWidth == null) {
                bondElement.AddAttribute("BoldWidth", environment.BoldWidth.ToString());
            } else {
                bondElement.AddAttribute("BoldWidth", bondNode.BoldWidth);
            }
            // if we have an order and the order is dative, change the bond to a dative bond
            if (bondNode.Order != null) {
                bondElement.AddAttribute("Order", bondNode.Order);
                // A dative order overrides the display-based name and adds a second Display value,
                // Dative.
                if (bondNode.Order.Equals("dative")) {
                    bondElement.Name = "DativeBond";
                    bondElement.AddAttribute("Display", "Dative");
                }
            } else {
                // A missing order is recorded as a single bond.
                bondElement.AddAttribute("Order", "1");
            }
            // get the doubleposition and margin width if we have them
            if (bondNode.DoublePosition != null) {
                bondElement.AddAttribute("DoublePosition", bondNode.DoublePosition);
            }
            if (bondNode.MarginWidth != null) {
                bondElement.AddAttribute("MarginWidth", bondNode.MarginWidth);
            }
            // get the color
            bondElement.AddElement(ParseColor(bondNode.fgRGBA, bondNode.color));
            // The bond is registered in the environment so that joins and mitering can find it
            // after all pages are parsed.
            environment.AddParsedElement(bondElement);
            return bondElement;
        }

        /// <summary>
        /// Parses an rlogic node.
        /// </summary>
        /// <param name="rLogicNode">The rlogic node.</param>
        /// <returns>ParsedElement an RLogic element</returns>
        private ParsedElement ParseRLogic(translator.cdxml.dom.rlogic rLogicNode)
        {
            ParsedElement parsedRLogic = new ParsedElement();
            parsedRLogic.Id = rLogicNode.id;
            parsedRLogic.Name = "RLogic";
            parsedRLogic.AddAttribute("P", rLogicNode.p);
            parsedRLogic.AddAttribute("BoundingBox", rLogicNode.BoundingBox);
            parsedRLogic.AddAttribute("Justification", "0");
            parsedRLogic.AddElement(ParseColor(rLogicNode.fgRGBA, rLogicNode.color));
            if (rLogicNode.Z != null) {
                parsedRLogic.ZOrder = int.Parse(rLogicNode.Z);
            }
            // Get all of the nodes within the string
            List<ParsedElement> parsedElements;
            parsedElements = ParseStringNode(rLogicNode, rLogicNode.Z);
            // and add all the nodes within the string
            foreach (ParsedElement element in parsedElements) {
                parsedRLogic.AddElement(element);
            }
            parsedRLogic.Environment = environment;
            return parsedRLogic;
        }

        /// <summary>
        /// Parses a text node.
        /// </summary>
        /// <param name="textNode">The text node.</param>
        /// <param name="parentZOrder">The parent node's ZOrder.</param>
        /// <returns>
        /// ParsedElement all parsed elements with the same z-order 
        /// </returns>
        private List<ParsedElement> ParseText(translator.cdxml.dom.t textNode, string parentZOrder)
        {
            return ParseText(textNode, parentZOrder, null);
        }

        /// <summary>
        /// Parses a text node.
        /// </summary>
        /// <param name="textNode">The text node.</param>
        /// <param name="parentZOrder">The parent node's ZOrder.</param>
        /// <param name="parentNode">The parent node responsible for this call.</param>
        /// <returns>
        /// List<ParsedElement> all parsed elements with the same z-order 
        /// </returns>
        private List<ParsedElement> ParseText(translator.cdxml.dom.t textNode, string parentZOrder, n parentNode)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            ParsedElement parsedText = new ParsedElement();
            // Text ids come from one counter shared by the whole parse, so they stay unique across
            // pages: T0, T1, …
            parsedText.Id = "T" + this.lastFontId.ToString();
            this.lastFontId++;
            parsedText.Name = "T";
            parsedText.AddAttribute("P", textNode.p);
            parsedText.AddAttribute("BoundingBox", textNode.BoundingBox);
            // if the textnode has a z order then we use that, otherwise we use the parent z order (which is the nodes)  
            // and we add one
            if (textNode.Z != null) {
                parsedText.ZOrder = int.Parse(textNode.Z);
            } else if (parentZOrder != null) {
                // Text without its own Z is drawn one level above its parent. With neither value,
                // the element keeps its default Z.
                int nodeZOrder = int.Parse(parentZOrder) + 1;
                parsedText.ZOrder = nodeZOrder;
            }
            parsedText.AddElement(ParseColor(textNode.fgRGBA, textNode.color));
            string rotationAngle;
            rotationAngle = textNode.RotationAngle;
            if (rotationAngle != null) {
                parsedText.AddAttribute("RotationAngle", rotationAngle);
            }
            string visible;
            visible = textNode.Visible;
            if (visible != null) {
                parsedText.AddAttribute("Visible", visible);
            }		

            string justification;
            justification = textNode.Justification;
            parsedText.AddAttribute("Justification", justification);
            if (textNode.LabelAlignment != null) {
                parsedText.AddAttribute("LabelAlignment", textNode.LabelAlignment);
            }
            if (parentNode != null && parentNode.LabelDisplay != null) {
                parsedText.AddAttribute("LabelDisplay", parentNode.LabelDisplay);
            }
            if (textNode.LineHeight != null) {
                parsedText.AddAttribute("LineHeight", textNode.LineHeight);
            }
            if (textNode.CaptionLineHeight != null) {
                parsedText.AddAttribute("CaptionLineHeight", textNode.CaptionLineHeight);
            }
            List<ParsedElement> pStrings;
            pStrings = ParseStringNode(textNode, parentZOrder);
            // Some structures inside on MathML and embed themselves in strings which we need to extract and
            // then move out into parsedElements.
            foreach (ParsedElement parsedStringElement in pStrings) {
                // S runs become children of the text. Anything else from embedded tags is returned
                // beside it, before the text element in the list.
                if (parsedStringElement.Name.Equals("S")) {
                    parsedText.AddElement(parsedStringElement);
                } else {
                    parsedElements.Add(parsedStringElement);
                }
            }
            parsedText.Environment = environment;
            parsedElements.Add(parsedText);
            // Formula processing runs after all runs are attached, because it works on the
            // finished text element.
            TextProcessor<CDXMLEnvironment>.ProcessFormula(parsedText);
            return parsedElements;
        }

        /// <summary>
        /// Parses a string node.
        /// </summary>
        /// <param name="textObject">The t or rlogic node.</param>
        /// <param name="parentZOrder">The parent node's ZOrder.</param>
        /// <returns>a list of parsed elements within the text node.</returns>
        private List<ParsedElement> ParseStringNode(object textObject, string parentZOrder)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            // rlogic nodes carry no LineStarts. The empty array makes the break pass a no-op for
            // them, and their runs pass through unchanged.
            int[] lineStarts = new int[]{};
            object[] stringItems = null;
            if (textObject is t) {
                t textNode = (t)textObject;
                stringItems = textNode.Items;
                lineStarts = CreateLineStarts(textNode.LineStarts);
            } else if (textObject is rlogic) {
                rlogic rlogicNode = (rlogic)textObject;
                stringItems = rlogicNode.Items;
            }
            // Both arrays are sized by all items, object tags included. Only s items fill slots,
            // in order, so slot i is the i-th string run, not the i-th item.
            int[] runStarts = new int[stringItems.Length];
            string[] runEnds = new string[stringItems.Length];
            int i = 0;
            int counter = 0;
            int newLineCount = 0;
            // We have to escape NewLines according to the LineStart specifications
            // before rendering; the NewLine tags are unsupported.
            foreach (Object o in stringItems) {
                // is a string node, parse as such and add it to the elements
                if (o is s) {
                    s stringNode = (s)o;
                    runEnds[i] = stringNode.Text;
                    // A run with no text is treated as empty. Its length adds nothing to later run
                    // starts, and it can still receive an appended line break.
                    if (runEnds[i] == null) {
                        runEnds[i] = "";
                    }
                    int runEnd = runStarts[i] + runEnds[i].Length;
                    // Line starts are consumed in ascending order across all runs. The counter is
                    // never reset between runs, so LineStarts must be sorted or later entries are
                    // never matched.
                    while (counter < lineStarts.Length) {
                        // lineEnd is the place in the entire document where
                        // the linestart occured.
                        int lineEnd = lineStarts[counter] + newLineCount;
                        // A line start counts as falling in this run when it lies after the run's
                        // first character and at or before its end. The line start is first
                        // shifted by the newlines already inserted, because each inserted '\n'
                        // pushes every later character one place right. Example: runs "ab" and
                        // "cd" with LineStarts "2". For run 0, lineEnd is 2 and runEnd is 2, so
                        // '\n' is appended, giving "ab\n". newLineCount becomes 1, and run 1 then
                        // starts at 3.
                        if (lineEnd > runStarts[i] && lineEnd <= runEnd) {
                            // relativeLineEnd is the place in this particular
                            // run where the linestart occured.
                            int relativeLineEnd = lineEnd - runStarts[i];
                            // A break that lands exactly on the run's end is appended rather than
                            // inserted. It is skipped when the run already ends in '\n', so a file
                            // that stores its own newline does not get a second one.
                            if (relativeLineEnd == runEnds[i].Length) {
                                if (!(runEnds[i][runEnds[i].Length - 1] == '\n')) {
                                    runEnds[i] += '\n';
                                    newLineCount++;
                                }
                            } else if (!(runEnds[i][relativeLineEnd - 1] == '\n')) {
                                StringBuilder insertNewLine = new StringBuilder(runEnds[i]);
                                insertNewLine.Insert(relativeLineEnd,'\n');
                                runEnds[i] = insertNewLine.ToString();
                                newLineCount++;
                            }
                            // runEnd is recomputed after an insertion so that a second line start
                            // in the same, now longer, run is tested against the new length.
                            runEnd = runStarts[i] + runEnds[i].Length;
                            counter++;
                        } else {
                            break;
                        }
                    }
                    // The next run starts where this one ended, with its inserted newlines
                    // included. This keeps every runStarts value in the same shifted coordinate
                    // system as lineEnd.
                    if (i < runStarts.Length - 1) {
                        runStarts[i + 1] = runEnd;
                    }
                    i++;
                }
            }
            // The second pass re-walks the same items. i again counts only s items, so
            // runEnds[i++] pairs each run with the text prepared for it above.
            i = 0;
            counter = 0;
            // The pad width is the digit count of the total item count. Example: 12 items give
            // width 2, so ids run "00".."11" and still sort in run order when compared as strings.
            int padSize = Convert.ToString(stringItems.Length).Length;
            foreach (Object o in stringItems) {
                // is a string node, parse as such and add it to the elements
                if (o is s) {
                    s stringNode = (s)o;
                    ParsedElement parsedString = new ParsedElement();
                    parsedString.Id = ZeroPadString(Convert.ToString(i), padSize);
                    parsedString.Name = "S";
                    parsedString.AddElement(ParseColor(stringNode.rgba, stringNode.color));
                    // If we have a face, set the data
                    string face;
                    face = stringNode.face;
                    if (face != null) {
                        parsedString.AddAttribute("Face", face);
                    } else {
                        parsedString.AddAttribute("Face", "0");
                    }
                    // Default font and charset from fonttable node
                    translator.cdxml.dom.font f = null;
                    // A font is looked up only when the document declares a label font. A run's
                    // own font id takes priority over the label font. If either id is missing from
                    // the font table, Arial and iso-8859-1 are used.
                    if (labelFontIndex != null) {
                        if (stringNode.font == null) {
                            if (fonts.ContainsKey(labelFontIndex)) {
                                f = fonts[labelFontIndex];
                            }
                        } else {
                            if (fonts.ContainsKey(stringNode.font)) {
                                f = fonts[stringNode.font];
                            }
                        }
                    }
                    if (f != null) {
                        parsedString.AddAttribute("Font", f.name);
                        parsedString.AddAttribute("CharSet", f.charset);
                    } else {
                        parsedString.AddAttribute("Font", DEFAULT_FONT_NAME);
                        parsedString.AddAttribute("CharSet", DEFAULT_STRING_CHAR_SET);
                    }
                    // If we have a size, set the data
                    string size;
                    size = stringNode.size;
                    if (size != null) {
                        parsedString.AddAttribute("Size", size);
                    } else {
                        parsedString.AddAttribute("Size", DEFAULT_LABEL_SIZE);
                    }
                    parsedString.Value = runEnds[i++];
                    parsedElements.Add(parsedString);
                } else if (o is objecttag) {
                    // Need to handle the fact the strings may be MathML (translator.cdxml.dom.objecttag)
                    List<ParsedElement> embeddedParsedElements;
                    // Object tags inside text (for example MathML) become separate elements,
                    // returned alongside the S runs. The caller splits them out by name.
                    embeddedParsedElements = ParseObjectTag((objecttag)o, null);
                    foreach (ParsedElement embeddedElement in embeddedParsedElements)
                        parsedElements.Add(embeddedElement);
                }
            }
            return parsedElements;
        }

        /// <summary>
        /// Creates the line starts array based on space-delimited line start data.
        /// </summary>
        /// <param name="lineStarts">The line starts in string format.</param>
        /// <returns>
        /// Returns an integer array with the line starts.
        /// </returns>
        private int[] CreateLineStarts(string lineStarts)
        {
            if (lineStarts != null) {
                // Values are split on single spaces. A double space gives an empty entry, and
                // Int32.Parse throws on it.
                string[] lineStartsArray = lineStarts.Split(' ');
                int[] returnArray = new int[lineStartsArray.Length];
                for (int i = 0; i < lineStartsArray.Length; i++) {
                    returnArray[i] = Int32.Parse(lineStartsArray[i]);
                }
                return returnArray;
            } else {
                return new int[]{};
            }
        }
        /// <summary>
        /// Parses a curve node.
        /// </summary>
        /// <param name="curveNode">The curve node.</param>
        /// <returns>ParsedElement the parsed curve with all necessary data</returns>
        private ParsedElement ParseCurve(curve curveNode)
        {
            ParsedElement parsedCurve = new ParsedElement();
            parsedCurve.Environment = environment;
            // parse or create a spline, which it can be an arc or a normal bezier curve
            if (curveNode.CurvePoints != null) {
                parsedCurve.Name = "Spline";
                parsedCurve.AddAttribute("CurvePoints", curveNode.CurvePoints);
                parsedCurve.Id = curveNode.id;
                parsedCurve.AddElement(ParseColor(curveNode.fgRGBA, curveNode.color));
                string arrowheadType = null;
                if (curveNode.ArrowheadType != null) {
                    arrowheadType = curveNode.ArrowheadType;
                }
                else {
                    // A default arrowhead type is always set, because downstream transforms need a
                    // value.
                    arrowheadType = DEFAULT_ARROWHEAD_TYPE;
                }
                parsedCurve.AddAttribute("ArrowheadType", arrowheadType);
                parsedCurve.ZOrder = int.Parse(curveNode.Z);
                if (curveNode.LineType != null) {
                    parsedCurve.AddAttribute("LineType", curveNode.LineType);
                }
                if (curveNode.CurveType != null) {
                    parsedCurve.AddAttribute("CurveType", curveNode.CurveType);
                }
                // CurveType="Unspecified" Closed="Yes"
                if (curveNode.CurveType != null && curveNode.CurveType.Equals("1")) {
                    parsedCurve.AddAttribute("Closed", "Yes");
                } else if (curveNode.Closed != null) {
                    parsedCurve.AddAttribute("Closed", curveNode.Closed);
                }
                if (curveNode.FillType != null) {
                    parsedCurve.AddAttribute("FillType", curveNode.FillType);
                }
                if (curveNode.FadePercent != null) {
                    parsedCurve.AddAttribute("FadePercent", curveNode.FadePercent);
                }
                if (curveNode.CurveSpacing != null) {
                    parsedCurve.AddAttribute("CurveSpacing", curveNode.CurveSpacing);
                }
                if (curveNode.ArrowheadHead != null) {
                    parsedCurve.AddAttribute("ArrowheadHead", curveNode.ArrowheadHead);
                }
                if (curveNode.ArrowheadTail != null) {
                    parsedCurve.AddAttribute("ArrowheadTail", curveNode.ArrowheadTail);
                }
                if (curveNode.HashSpacing != null) {
                    parsedCurve.AddAttribute("HashSpacing", curveNode.HashSpacing);
                }
                if (curveNode.LineWidth != null) {
                    parsedCurve.AddAttribute("LineWidth", curveNode.LineWidth);
                }
                if (curveNode.BoldWidth != null) {
                    parsedCurve.AddAttribute("BoldWidth", curveNode.BoldWidth);
                }
                return parsedCurve;
            }
            return null;
        }

        /// <summary>
        /// Parses a graphic node.
        /// </summary>
        /// <param name="graphicNode">The graphic node.</param>
        /// <param name="currentPage">The page that we are currently parsing.</param>
        /// <returns>
        /// a ParsedElement with all necessary data; probably a pre-cursor to RoundedRectangle, Rectangle, Circle, Oval, Bracket, Symbol, Arrow, possibly Orbital.
        /// </returns>
        private ParsedElement ParseGraphic(graphic graphicNode, ParsedPage currentPage)
        {
            ParsedElement parsedGraphic = new ParsedElement();
            parsedGraphic.Environment = environment;
            parsedGraphic.Id = graphicNode.id;
            // Simple checks for graphic type and then defines parsed element to be a rectangle type or whatever
            // needed
            if (graphicNode.GraphicType != null) {
                if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Rectangle")) {
                    // RectangleType, OvalType and SymbolType must be present for their graphic
                    // type, or StartsWith or Equals throws on null.
                    if (graphicNode.RectangleType.StartsWith("RoundEdge")) {
                        parsedGraphic.Name = "RoundedRectangle";
                    } else {
                        parsedGraphic.Name = "Rectangle";
                    }
                    parsedGraphic.AddAttribute("RectangleType", graphicNode.RectangleType);
                } else if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Oval")) {
                    if (graphicNode.OvalType.StartsWith("Circle")) {
                        parsedGraphic.Name = "Circle";
                    } else {
                        parsedGraphic.Name = "Oval";
                    }
                    parsedGraphic.AddAttribute("OvalType", graphicNode.OvalType);
                } else if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Bracket")) {
                    // IGNORING THE BRACKETTYPE AND THE SYMBOLTYPE FOR NOW
                    parsedGraphic.Name = "Bracket";
                } else if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Symbol")) {
                    if (graphicNode.SymbolType.Equals("Electron") || graphicNode.SymbolType.Equals("LonePair") || graphicNode.SymbolType.Equals("RadicalAnion") || graphicNode.SymbolType.Equals("RadicalCation")) {
                        parsedGraphic.Name = "SymbolRadical";
                    } else if (graphicNode.SymbolType.Equals("Minus") || graphicNode.SymbolType.Equals("Plus") || graphicNode.SymbolType.Equals("CircleMinus") || graphicNode.SymbolType.Equals("CirclePlus")) {
                        parsedGraphic.Name = "SymbolCharge";
                    } else if (graphicNode.SymbolType.Equals("Dagger") || graphicNode.SymbolType.Equals("DoubleDagger")) {
                        parsedGraphic.Name = "SymbolDagger";
                    } else {
                        parsedGraphic.Name = "Symbol";
                    }
                } else if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Arc") ||
                           StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Line")) {
                    // Arcs and lines are rebuilt by ParseArrow, so the element gets the arrow's id
                    // and name. The common attributes below are still added to it.
                    parsedGraphic = ParseArrow(graphicNode);
                } else if (StringUtils.EqualsIgnoreCase(graphicNode.GraphicType, "Orbital")) {
                    // An orbital with a non-empty OvalType is drawn as a plain circle or oval.
                    // Otherwise the name comes from the OrbitalType prefix, and ParseOrbital is
                    // the fallback.
                    if (graphicNode.OvalType != null && graphicNode.OvalType.Length > 0) {
                        if (graphicNode.OvalType.StartsWith("Circle")) {
                            parsedGraphic.Name = "Circle";
                        } else {
                            parsedGraphic.Name = "Oval";
                        }
                        parsedGraphic.AddAttribute("OvalType", graphicNode.OvalType);
                    } else if (graphicNode.OvalType != null &&
                        StringUtils.EqualsIgnoreCase (graphicNode.OrbitalType, "Oval")) {
                        parsedGraphic.Name = "Oval";
                    } else {
                        string orbitalType = graphicNode.OrbitalType;
                        if (orbitalType.StartsWith("lobe")) {
                            parsedGraphic.Name = "lobe";
                        } else if (orbitalType.StartsWith("p")) {
                            parsedGraphic.Name = "p";
                        } else if (orbitalType.StartsWith("hybrid")) {
                            parsedGraphic.Name = "hybrid";
                        } else if (orbitalType.StartsWith("dz2")) {
                            parsedGraphic.Name = "dz2";
                        } else if (orbitalType.StartsWith("dxy")) {
                            parsedGraphic.Name = "dxy";
                        } else {
                            // ParseOrbital returns a new element whose id has "Orbital" appended.
                            // The common attributes are then added to that element.
                            parsedGraphic = ParseOrbital(graphicNode);
                        }
                    }
                    parsedGraphic.AddAttribute("OrbitalType", graphicNode.OrbitalType);
                } else {
                    // graphic isn't supported, throw an exception
                    throw new ElementNotSupportedException(graphicNode.GraphicType);
                }
            }
            parsedGraphic.AddAttribute("GraphicType", graphicNode.GraphicType);
            parsedGraphic.AddAttribute("BoundingBox", graphicNode.BoundingBox);
            // Z is required for every parsed graphic. int.Parse(null) throws here.
            parsedGraphic.ZOrder = int.Parse(graphicNode.Z);
            if (graphicNode.HashSpacing != null) {
                parsedGraphic.AddAttribute("HashSpacing", graphicNode.HashSpacing);
            }
            parsedGraphic.AddElement(ParseColor(graphicNode.fgRGBA, graphicNode.color));
            // the graphic's 3D section
            if (graphicNode.MajorAxisEnd3D != null) {
                parsedGraphic.AddAttribute("MajorAxisEnd3D", graphicNode.MajorAxisEnd3D);
            }
            if (graphicNode.MinorAxisEnd3D != null) {
                parsedGraphic.AddAttribute("MinorAxisEnd3D", graphicNode.MinorAxisEnd3D);
            }
            if (graphicNode.Center3D != null) {
                parsedGraphic.AddAttribute("Center3D", graphicNode.Center3D);
            }
            if (graphicNode.BoldWidth != null) {
                parsedGraphic.AddAttribute("BoldWidth", graphicNode.BoldWidth);
            }
            if (graphicNode.LineWidth != null) {
                parsedGraphic.AddAttribute("LineWidth", graphicNode.LineWidth);
            }
            if (graphicNode.FadePercent != null) {
                parsedGraphic.AddAttribute("FadePercent", graphicNode.FadePercent);
            }
            if (graphicNode.CornerRadius != null) {
                parsedGraphic.AddAttribute("CornerRadius", graphicNode.CornerRadius);
            }
            if (graphicNode.ShadowSize != null) {
                parsedGraphic.AddAttribute("ShadowSize", graphicNode.ShadowSize);
            }
            if (graphicNode.ArrowType != null) {
                parsedGraphic.AddAttribute("ArrowType", graphicNode.ArrowType);
            }
            if (graphicNode.BracketType != null) {
                parsedGraphic.AddAttribute("BracketType", graphicNode.BracketType);
            }
            if (graphicNode.LipSize != null) {
                parsedGraphic.AddAttribute("LipSize", graphicNode.LipSize);
            }
            if (graphicNode.SymbolType != null) {
                parsedGraphic.AddAttribute("SymbolType", graphicNode.SymbolType);
            }
            bool initialized = false;
            if (graphicNode.Items != null) {
                foreach (Object o in graphicNode.Items) {
                    if (o is objecttag) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseObjectTag((objecttag)o, parsedGraphic);
                        if (parsedElements != null)
                            foreach (ParsedElement pElement in parsedElements) {
                            // Child tags and text get the graphic id as a prefix so that their ids
                            // stay unique per graphic on the page.
                            pElement.Id = graphicNode.id + pElement.Id;
                            currentPage.AddElement(SetPageProperties(pElement));
                        }
                    } else if (o is t) {
                        initialized = true;
                        List<ParsedElement> tElements;
                        tElements = ParseText((t)o, graphicNode.Z);
                        // For symbols, the first text element supplies the label's box and
                        // position.
                        if (graphicNode.GraphicType.Equals("Symbol")) {
                            parsedGraphic.AddAttribute("BoundingBoxText", tElements[0].GetAttribute("BoundingBox"));
                            parsedGraphic.AddAttribute("P", tElements[0].GetAttribute("P"));
                        }
                        if (tElements != null)
                            foreach (ParsedElement pElement in tElements) {
                            pElement.Id = graphicNode.id + pElement.Id;
                            currentPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                }
            }
            // A Relative, Absolute or Racemic symbol with no text of its own gets a generated
            // label.
            if (!initialized) {	// set default label for Symbol graphics
                if (graphicNode.GraphicType.Equals("Symbol") && (graphicNode.SymbolType.Equals("Relative") || graphicNode.SymbolType.Equals("Absolute") || graphicNode.SymbolType.Equals("Racemic"))) {
					AddDefaultSymbolLabel(graphicNode, currentPage);
				}
			}
			return parsedGraphic;
		}
		/// <summary>
		/// Adds the default "Rac", "Abs" or "Rel" symbol labels to a <see cref="graphic"/> element that represents those graphic types.
		/// </summary>
		/// <param name="graphicNode">The <see cref="graphic"/> element that is calling this method.</param>
		/// <param name="currentPage">The page that the label is added to.</param>
		private void AddDefaultSymbolLabel(graphic graphicNode, ParsedPage currentPage)
        {
            ParsedElement defaultLabel = new ParsedElement();
            defaultLabel.Name = "T";
            string[] boundingBox = graphicNode.BoundingBox.Split(' ');
            Point minCoord = new Point(double.Parse(boundingBox[0]), double.Parse(boundingBox[1]));
            // The label position is the box's top-left moved 3.275 down.
            Point topLeft = new Point(minCoord.X, minCoord.Y + 3.275);
            defaultLabel.Id = "T" + graphicNode.id;
            // The label is added to the page here and again at the end, so it appears on the page
            // twice.
            currentPage.AddElement(SetPageProperties(defaultLabel));
            defaultLabel.ZOrder = int.Parse(graphicNode.Z);
            defaultLabel.AddAttribute("P", topLeft.X + " " + topLeft.Y);
            defaultLabel.AddAttribute("Visible", DEFAULT_TEXT_VISIBLE);
            defaultLabel.AddAttribute("Justification", "Center");
            defaultLabel.Environment = environment;
            ParsedElement defaultLabelString = new ParsedElement();
            defaultLabelString.Id = "S" + graphicNode.id;
            defaultLabelString.Name = "S";
            if (graphicNode.SymbolType.Equals("Racemic")) {
                defaultLabelString.Value = "Rac";
            } else if (graphicNode.SymbolType.Equals("Absolute")) {
                defaultLabelString.Value = "Abs";
            } else if (graphicNode.SymbolType.Equals("Relative")) {
                defaultLabelString.Value = "Rel";
            }
            defaultLabelString.ZOrder = int.Parse(graphicNode.Z);
            defaultLabelString.AddElement(ParseColor(graphicNode.fgRGBA, graphicNode.color));
            // The size and font come from the caption settings. Without a CaptionSize or
            // CaptionFont in the document, they are whatever the environment holds.
            defaultLabelString.AddAttribute("Size", environment.CaptionFontSize.ToString());
            defaultLabelString.AddAttribute("Face", "0");
            defaultLabelString.AddAttribute("Font", environment.CaptionFont);
            defaultLabelString.Environment = environment;
            defaultLabel.AddElement(defaultLabelString);
            currentPage.AddElement(defaultLabel);
        }

        /// <summary>
        /// Parses a orbital node.
        /// </summary>
        /// <param name="orbitalNode">The orbital node.</param>
        /// <returns>
        /// ParsedElement with all necessary attributes
        /// </returns>
        private ParsedElement ParseOrbital(translator.cdxml.dom.graphic orbitalNode)
        {
            ParsedElement parsedGraphic = new ParsedElement();
            parsedGraphic.Environment = environment;
            parsedGraphic.Id = orbitalNode.id + "Orbital";
            if (orbitalNode.OrbitalType.StartsWith("s")) {
                parsedGraphic.Name = "Circle";
            } else if (orbitalNode.OrbitalType.StartsWith("oval")) {
                parsedGraphic.Name = "Oval";
            }
            parsedGraphic.AddAttribute("OvalType", orbitalNode.OrbitalType);
            if (orbitalNode.BoundingBox != null) {
                // The bounding box is split into two points. The first pair becomes the major axis
                // end and the second pair the centre.
                string[] threeD = orbitalNode.BoundingBox.Split(' ');
                parsedGraphic.AddAttribute("MajorAxisEnd3D", threeD[0] + " " + threeD[1]);
                parsedGraphic.AddAttribute("Center3D", threeD[2] + " " + threeD[3]);
            }

            return parsedGraphic;
        }

        /// <summary>
        /// Parses a arrow node.
        /// </summary>
        /// <param name="arrowNode">The arrow node.</param>
        /// <returns>ParsedElement the parsed arrow with all necessary attributes</returns>
        private ParsedElement ParseArrow(graphic arrowNode)
        {
            ParsedElement parsedArrow = new ParsedElement();
            parsedArrow.Environment = this.environment;
            parsedArrow.Id = arrowNode.id + "Arrow";
            bool initialHeadSizeNegative = false;

            // arrow head
            if (arrowNode.ArrowType == null && arrowNode.HeadSize == null) {
                parsedArrow.Name = "ArrowHeadless";
                initialHeadSizeNegative = true;
            } else {
                parsedArrow.Name = "Arrow";
            }
            parsedArrow.AddElement(ParseColor(arrowNode.fgRGBA, arrowNode.color));

            // get the bounding box if we have one
            if (arrowNode.BoundingBox != null) {
                parsedArrow.AddAttribute("BoundingBox", arrowNode.BoundingBox);
            }
            if (arrowNode.Z != null) {
                parsedArrow.ZOrder = int.Parse(arrowNode.Z);
            }
            // get the arrow type
            if (arrowNode.ArrowType != null) {
                string arrowheadType = arrowNode.ArrowType;
                string arrowheadHead = null;
                string arrowheadTail = null;
                if (arrowheadType.Equals("HalfHead")) {
                     arrowheadHead = "HalfLeft";
                     double angularSize = 0;
                     double headSize = 0;
                    if (arrowNode.HeadSize != null) {
                        headSize = double.Parse(arrowNode.HeadSize);
                    }
                    if (arrowNode.AngularSize != null) {
                        angularSize = double.Parse(arrowNode.AngularSize);
                    }
                    // The half head sits on the right when the head size is negative or the arc's
                    // angular size is positive. Otherwise it stays on the left.
                    if (headSize < 0 || angularSize > 0) {
                        arrowheadHead = "HalfRight";
                    }
                    arrowheadType = "Solid";
                } else if (arrowheadType.Equals("FullHead")) {
                    arrowheadType = "Solid";
                    arrowheadHead = "Full";
                } else if (arrowheadType.Equals("Resonance")) {
                    arrowheadType = "Solid";
                    arrowheadHead = "Full";
                    arrowheadTail = "Full";
                } else if (arrowheadType.Equals("Equilibrium")) {
                     arrowheadHead = "HalfLeft";
                     arrowheadTail = "HalfLeft";
                    // flip the first head if it is necessary
                    double headSize = double.Parse(arrowNode.HeadSize);
                    if (headSize < 0) {
                        arrowheadHead = "HalfRight";
                        arrowheadTail = "HalfRight";
                    }
                    arrowheadType = "Solid";
                    parsedArrow.AddAttribute("ArrowShaftSpacing", DEFAULT_GRAPHIC_ARROW_SHAFT_SPACING);
                } else if (arrowheadType.Equals("Hollow")) {
                    arrowheadHead = "Full";
                    parsedArrow.AddAttribute("ArrowShaftSpacing", arrowNode.HeadSize);
                    parsedArrow.Name = "Hollow";
                } else if (arrowheadType.Equals("RetroSynthetic")) {
                    arrowheadHead = "Full";
                    arrowheadType = "Angle";
                    parsedArrow.AddAttribute("ArrowShaftSpacing", arrowNode.HeadSize);
                }
                if (arrowheadHead != null) {
                    parsedArrow.AddAttribute("ArrowheadHead", arrowheadHead);
                }
                if (arrowheadTail != null) {
                    parsedArrow.AddAttribute("ArrowheadTail", arrowheadTail);
                }
                parsedArrow.AddAttribute("ArrowheadType", arrowheadType);
                parsedArrow.AddAttribute("ArrowType", arrowNode.ArrowType);
            } else {
                parsedArrow.AddAttribute("ArrowheadType", DEFAULT_ARROWHEAD_TYPE);
            }

            // get the line type
            if (arrowNode.LineType != null) {
                parsedArrow.AddAttribute("LineType", arrowNode.LineType);
                if (StringUtils.EqualsIgnoreCase(arrowNode.LineType, "Wavy")) {
                    parsedArrow.Name = "Wavy";
                }
            }
            // set the arrow headsize
            if (arrowNode.HeadSize != null) {
                // Head size is made positive for sizes. Its sign only chooses the half-head side
                // above. Example: "-8" gives HeadSize 8, ArrowheadWidth 8 × 0.25 = 2 and
                // ArrowheadCenterSize 8 × 0.875 = 7. int.Parse means a fractional HeadSize throws.
                int parsedArrowHeadSize = Math.Abs(int.Parse(arrowNode.HeadSize));
                parsedArrow.AddAttribute("HeadSize", parsedArrowHeadSize.ToString());
                parsedArrow.AddAttribute("ArrowheadWidth",
                    Convert.ToString(parsedArrowHeadSize * ARROW_HEAD_WIDTH_PROPORTION));
                parsedArrow.AddAttribute("ArrowheadCenterSize",
                    Convert.ToString(parsedArrowHeadSize * ARROW_HEAD_CENTER_SIZE_PROPORTION));
            }

            // parse the Head and the Tail arrow points
            string[] parsedArrowPoints = arrowNode.BoundingBox.Split(' ');
            // An arc stores its centre in the last two bounding-box values, in place of a tail
            // point. The bounding box must hold four numbers for either branch.
            if (arrowNode.AngularSize != null)    // do not parse the tail
            {
                string angularSize = arrowNode.AngularSize;
                if (initialHeadSizeNegative) {
                    double angularSizeNumber = double.Parse(angularSize);
                    angularSize = Convert.ToString(-angularSizeNumber);
                }
                parsedArrow.AddAttribute("AngularSize", angularSize);
                parsedArrow.AddAttribute("Head3D", parsedArrowPoints[0] + " " + parsedArrowPoints[1]);
                parsedArrow.AddAttribute("Center3D", parsedArrowPoints[2] + " " + parsedArrowPoints[3]);
            } else {
                parsedArrow.AddAttribute("Head3D", parsedArrowPoints[0] + " " + parsedArrowPoints[1]);
                parsedArrow.AddAttribute("Tail3D", parsedArrowPoints[2] + " " + parsedArrowPoints[3]);
            }
            if (arrowNode.MajorAxisEnd3D != null) {
                parsedArrow.AddAttribute("MajorAxisEnd3D", arrowNode.MajorAxisEnd3D);
            }
            if (arrowNode.MinorAxisEnd3D != null) {
                parsedArrow.AddAttribute("MinorAxisEnd3D", arrowNode.MinorAxisEnd3D);
            }
            // get the line width otherwise set it to default
            if (arrowNode.LineWidth != null) {
                parsedArrow.AddAttribute("LineWidth", arrowNode.LineWidth);
            } else {
                parsedArrow.AddAttribute("LineWidth", environment.LineWidth.ToString());
            }
            // get the bold width otherwise set it to the default
            if (arrowNode.BoldWidth != null) {
                parsedArrow.AddAttribute("BoldWidth", arrowNode.BoldWidth);
            } else {
                parsedArrow.AddAttribute("BoldWidth", environment.BoldWidth.ToString());
            }
            return parsedArrow;
        }

        /// <summary>
        /// Parses an arrow node, using the graphic it supersedes when there is one.
        /// </summary>
        /// <param name="arrowNode">The arrow node.</param>
        /// <returns> ParsedElement an Arrow</returns>
        private ParsedElement ParseArrow(arrow arrowNode)
        {
            ParsedElement parsedArrow = new ParsedElement();
            graphic graphic;
            // Grab the graphic superseded by this arrow.
            if (this.graphics.ContainsKey(arrowNode.id)) {
                graphic = this.graphics[arrowNode.id];
            } else {
                graphic = null;
            }
            // The superseded graphic is removed here so that CheckUnparsedElements does not draw
            // it again as a separate shape.
            this.graphics.Remove(arrowNode.id);
            parsedArrow.Environment = environment;
            parsedArrow.Id = arrowNode.id + "Arrow";
            // An arrow stays headless unless it has a head or a tail. A hollow or wavy setting
            // below can still rename it.
            parsedArrow.Name = "ArrowHeadless";
            parsedArrow.AddElement(ParseColor(arrowNode.fgRGBA, arrowNode.color));
            if (arrowNode.BoundingBox != null) {
                parsedArrow.AddAttribute("BoundingBox", arrowNode.BoundingBox);
            }
            if (arrowNode.Z != null) {
                parsedArrow.ZOrder = int.Parse(arrowNode.Z);
            }
            if (arrowNode.ArrowheadHead != null) {
                parsedArrow.AddAttribute("ArrowheadHead", arrowNode.ArrowheadHead);
                parsedArrow.Name = "Arrow";
            }
            if (arrowNode.HashSpacing != null) {
                parsedArrow.AddAttribute("HashSpacing", arrowNode.HashSpacing);
            } else {
                parsedArrow.AddAttribute("HashSpacing", environment.HashSpacing.ToString());
            }
            if (arrowNode.FillType != null) {
                parsedArrow.AddAttribute("FillType", arrowNode.FillType);
            }
            if (arrowNode.ArrowheadTail != null) {
                parsedArrow.AddAttribute("ArrowheadTail", arrowNode.ArrowheadTail);
                parsedArrow.Name = "Arrow";
            }
            if (arrowNode.ArrowheadType != null) {
                parsedArrow.AddAttribute("ArrowheadType", arrowNode.ArrowheadType);
            }
            // Arrows with hollow heads are drawn as hollow arrows unless they are equilibrium arrows.
            bool isEquilibrium = false;
            bool isHollow = false;
            if (graphic != null && graphic.ArrowType != null && graphic.ArrowType.Equals("Equilibrium")) {
                isEquilibrium = true;
            }
            if (arrowNode.ArrowheadType != null && arrowNode.ArrowheadType.Equals("Hollow")) {
                isHollow = true;
            }
            if (isHollow && !isEquilibrium) {
                // A hollow head makes a hollow arrow when there is no superseded graphic, when
                // that graphic has no type or is itself Hollow, or when a shaft spacing is given.
                // Equilibrium arrows are excluded above.
                if ((graphic == null || graphic.ArrowType == null || StringUtils.EqualsIgnoreCase (graphic.ArrowType, "Hollow")) ||
                    arrowNode.ArrowShaftSpacing != null) {
                    parsedArrow.Name = "Hollow";
                }
            }
            if (arrowNode.LineType != null) {
                parsedArrow.AddAttribute("LineType", arrowNode.LineType);
                // Wavy is checked last, so it overrides both Arrow and Hollow.
                if (StringUtils.EqualsIgnoreCase(arrowNode.LineType, "Wavy")) {
                    parsedArrow.Name = "Wavy";
                }
            }
            if (arrowNode.HeadSize != null) {
                parsedArrow.AddAttribute("HeadSize", arrowNode.HeadSize);
            }
            if (arrowNode.ArrowheadCenterSize != null) {
                parsedArrow.AddAttribute("ArrowheadCenterSize", arrowNode.ArrowheadCenterSize);
            }
            if (arrowNode.ArrowheadWidth != null) {
                parsedArrow.AddAttribute("ArrowheadWidth", arrowNode.ArrowheadWidth);
            }
            if (arrowNode.Head3D != null) {
                parsedArrow.AddAttribute("Head3D", arrowNode.Head3D);
            }
            if (arrowNode.Tail3D != null) {
                parsedArrow.AddAttribute("Tail3D", arrowNode.Tail3D);
            }
            if (arrowNode.Center3D != null) {
                parsedArrow.AddAttribute("Center3D", arrowNode.Center3D);
            }
            if (arrowNode.MajorAxisEnd3D != null) {
                parsedArrow.AddAttribute("MajorAxisEnd3D", arrowNode.MajorAxisEnd3D);
            }
            if (arrowNode.MinorAxisEnd3D != null) {
                parsedArrow.AddAttribute("MinorAxisEnd3D", arrowNode.MinorAxisEnd3D);
            }
            // get the line width otherwise set it to default
            if (arrowNode.LineWidth != null) {
                parsedArrow.AddAttribute("LineWidth", arrowNode.LineWidth);
            } else {
                parsedArrow.AddAttribute("LineWidth", environment.LineWidth.ToString());
            }
            // get the bold width otherwise set it to the default
            if (arrowNode.BoldWidth != null) {
                parsedArrow.AddAttribute("BoldWidth", arrowNode.BoldWidth);
            } else {
                parsedArrow.AddAttribute("BoldWidth", environment.BoldWidth.ToString());
            }
            if (arrowNode.AngularSize != null) {
                parsedArrow.AddAttribute("AngularSize", arrowNode.AngularSize);
            }
            if (arrowNode.ArrowShaftSpacing != null) {
                parsedArrow.AddAttribute("ArrowShaftSpacing", arrowNode.ArrowShaftSpacing);
            }
            if (arrowNode.ArrowEquilibriumRatio != null) {
                parsedArrow.AddAttribute("ArrowEquilibriumRatio", arrowNode.ArrowEquilibriumRatio);
            }
            if (arrowNode.NoGo != null) {
                parsedArrow.AddAttribute("NoGo", arrowNode.NoGo);
            }
            if (arrowNode.Dipole != null) {
                parsedArrow.AddAttribute("Dipole", arrowNode.Dipole);
            }
            if (arrowNode.FadePercent != null) {
                parsedArrow.AddAttribute("FadePercent", arrowNode.FadePercent);
            }
            if (graphic != null && graphic.ArrowType != null) {
                parsedArrow.AddAttribute("ArrowType", graphic.ArrowType);
            }
            return parsedArrow;
        }

        /// <summary>
        /// Parses a table node. 
        /// </summary>
        /// <param name="table">The table node.</param>
        /// <param name="currentPage">The page being parsed.</param>
        /// <returns>
        /// ParsedElement the parsed table with all necessary data
        /// </returns>
        private ParsedElement ParseTable(translator.cdxml.dom.table table, ParsedPage currentPage)
        {
            ParsedElement parsedTable = new ParsedElement();
            parsedTable.Environment = environment;
            parsedTable.Id = table.id;
            parsedTable.Name = "Table";
            int tableZOrder = 0;
            parsedTable.AddElement(ParseColor(table.fgRGBA, table.color));
            if (table.BoldWidth != null) {
                parsedTable.AddAttribute("BoldWidth", table.BoldWidth);
            }
            if (table.LineWidth != null) {
                parsedTable.AddAttribute("LineWidth", table.LineWidth);
            }
            if (table.Z != null) {
                parsedTable.ZOrder = int.Parse(table.Z);
                tableZOrder = parsedTable.ZOrder;
            }
            // While the table's pages are parsed, every SetPageProperties call adds this table's Z
            // on top of the outer offset. Nested tables therefore stack.
            int storedOffset = this.zOrder;
            this.zOrder += tableZOrder;
            if (table.Items != null) {
                foreach (Object o in table.Items) {
                    if (o is page) {
                        page pageNode = (page)o;
                        ParsedElement tablePage = new ParsedElement();
                        tablePage.Id = pageNode.id;
                        tablePage.Name = "TablePage";
                        // Table pages are parsed through the two-argument overload, so they keep
                        // their own bounding box and get no default one.
                        ParsedPage transformedTablePage = ParsePage(pageNode, tablePage);
                        // The table page itself sits one level above the table's z offset plus its
                        // own Z.
                        transformedTablePage.ZOrder = zOrder + transformedTablePage.ZOrder + 1;
                        currentPage.AddElement(transformedTablePage);
                        parsedTable.AddElement(tablePage);
                    } else if (o is objecttag) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseObjectTag((objecttag)o, parsedTable);
                        foreach (ParsedElement pElement in parsedElements)
                            currentPage.AddElement(SetPageProperties(pElement));
                    }
                }
            }
            // The offset is restored so that elements after the table on the same page are not
            // raised.
            zOrder = storedOffset;
            return parsedTable;
        }
        /// <summary>
        /// Parses a plasmidmap node
        /// </summary>
        /// <param name="plasmidmapNode">The plasmid map node being parsed.</param>
        /// <param name="currentPage">The parsed page that will contain this element</param>
        /// <returns>a list of all parsed elements related to this plasmidmap</returns>
        private List<ParsedElement> ParsePlasmidmap(plasmidmap plasmidmapNode, ParsedPage currentPage)
        {
            List<ParsedElement> parsedElementList = new List<ParsedElement>();
            ParsedElement parsedPlasmidmap = new ParsedElement();
            parsedPlasmidmap.Name = "Plasmidmap";
            parsedPlasmidmap.Environment = environment;
            parsedPlasmidmap.Id = plasmidmapNode.id;
            parsedPlasmidmap.AddElement(ParseColor(plasmidmapNode.fgRGBA, plasmidmapNode.color));
            parsedPlasmidmap.ZOrder = int.Parse(plasmidmapNode.Z);
            if (plasmidmapNode.BoundingBox != null) {
                parsedPlasmidmap.AddAttribute("BoundingBox", plasmidmapNode.BoundingBox);
            }
            parsedPlasmidmap.AddAttribute("p", plasmidmapNode.p);
            if (plasmidmapNode.LineWidth != null) {
                parsedPlasmidmap.AddAttribute("LineWidth", plasmidmapNode.LineWidth);
            } else {
                parsedPlasmidmap.AddAttribute("LineWidth", Convert.ToString(environment.LineWidth));
            }
            if (plasmidmapNode.BoldWidth != null) {
                parsedPlasmidmap.AddAttribute("BoldWidth", plasmidmapNode.BoldWidth);
            } else {
                parsedPlasmidmap.AddAttribute("BoldWidth", Convert.ToString(environment.BoldWidth));
            }

            parsedPlasmidmap.AddAttribute("NumberBasePairs", plasmidmapNode.NumberBasePairs);
            parsedPlasmidmap.AddAttribute("RingRadius", plasmidmapNode.RingRadius);
            parsedElementList.Add(parsedPlasmidmap);
            foreach (Object data in plasmidmapNode.Items) {
                if (data is translator.cdxml.dom.t) {
                    // Visible is required on text and components here. A missing value makes
                    // Equals throw.
                    if (!((t)data).Visible.Equals(NOT_VISIBLE)) {
                        List<ParsedElement> tData = ParseText((t)data, plasmidmapNode.Z);
                        foreach (ParsedElement tElement in tData) {
                            parsedElementList.Add(tElement);
                        }
                    }
                }
                if (data is translator.cdxml.dom.graphic) {
                    graphic graphicNode = (translator.cdxml.dom.graphic)data;
                    // Graphics, curves and regions inside a plasmid map get generated ids and the
                    // map's Z. The source ids are replaced before parsing.
                    graphicNode.id = GenericId.Instance.GetId();
                    graphicNode.Z = plasmidmapNode.Z;
                    try {
                        parsedElementList.Add(ParseGraphic(graphicNode, currentPage));
                    } catch (ElementNotSupportedException) {
                    }
                }
                if (data is translator.cdxml.dom.plasmidmarker) {
                    translator.cdxml.dom.plasmidmarker pMarker = (translator.cdxml.dom.plasmidmarker)data;
                    foreach (Object plasmidMarkerObject in pMarker.Items) {
                        if (plasmidMarkerObject is t) {
                            t textElement = (t)plasmidMarkerObject;
                            // Marker text takes the map's Z.
                            textElement.Z = plasmidmapNode.Z;
                            List<ParsedElement> parsedText = ParseText(textElement, plasmidmapNode.Z);
                            foreach (ParsedElement parsedTextElement in parsedText) {
                                parsedElementList.Add(parsedTextElement);
                            }
                        }
                        if (plasmidMarkerObject is translator.cdxml.dom.curve) {
                            translator.cdxml.dom.curve curveElement = (translator.cdxml.dom.curve)plasmidMarkerObject;
                            curveElement.Z = plasmidmapNode.Z;
                            curveElement.id = GenericId.Instance.GetId();
                            parsedElementList.Add(ParseCurve(curveElement));
                        }
                    }
                }
                if (data is translator.cdxml.dom.plasmidregion) {
                    translator.cdxml.dom.plasmidregion plasmidRegionNode = (translator.cdxml.dom.plasmidregion)data;
                    plasmidRegionNode.id = GenericId.Instance.GetId();
                    parsedElementList.Add(ParsePlasmidRegion(plasmidRegionNode, plasmidmapNode.Z));
                }

            }
            return parsedElementList;
        }
        /// <summary>
        /// Parses a plasmidRegion Node
        /// </summary>
        /// <param name="plasmidRegionNode">The plasmid region node.</param>
        /// <param name="zOrder">The z order.</param>
        /// <returns></returns>
        private ParsedElement ParsePlasmidRegion(plasmidregion plasmidRegionNode, string zOrder)
        {
            ParsedElement parsedPlasmidRegion = new ParsedElement();
            parsedPlasmidRegion.Name = "PlasmidRegion";
            parsedPlasmidRegion.Environment = environment;
            parsedPlasmidRegion.Id = plasmidRegionNode.id;
            // Regions get the map's Z and always use the document line and bold widths.
            parsedPlasmidRegion.ZOrder = int.Parse(zOrder);
            if (plasmidRegionNode.BoundingBox != null) {
                parsedPlasmidRegion.AddAttribute("BoundingBox", plasmidRegionNode.BoundingBox);
            }
            parsedPlasmidRegion.AddElement(ParseColor(plasmidRegionNode.fgRGBA, plasmidRegionNode.color));
            parsedPlasmidRegion.AddAttribute("LineWidth", Convert.ToString(environment.LineWidth));
            parsedPlasmidRegion.AddAttribute("BoldWidth", Convert.ToString(environment.BoldWidth));
            parsedPlasmidRegion.AddAttribute("RegionEnd", plasmidRegionNode.RegionEnd);
            parsedPlasmidRegion.AddAttribute("RegionStart", plasmidRegionNode.RegionStart);
            parsedPlasmidRegion.AddAttribute("RegionOffset", plasmidRegionNode.RegionOffset);
            parsedPlasmidRegion.AddAttribute("FillType", plasmidRegionNode.FillType);
            if (plasmidRegionNode.LineType != null) {
                parsedPlasmidRegion.AddAttribute("LineType", plasmidRegionNode.LineType);
            }
            // Arrowhead needed for curly arrows
            if (plasmidRegionNode.HeadSize != null) {
                parsedPlasmidRegion.AddAttribute("HeadSize", plasmidRegionNode.HeadSize);
            }
            if (plasmidRegionNode.ArrowheadCenterSize != null) {
                parsedPlasmidRegion.AddAttribute("ArrowheadCenterSize", plasmidRegionNode.ArrowheadCenterSize);
            }
            if (plasmidRegionNode.ArrowheadWidth != null) {
                parsedPlasmidRegion.AddAttribute("ArrowheadWidth", plasmidRegionNode.ArrowheadWidth);
            }
            // 3D-isms
            if (plasmidRegionNode.Head3D != null) {
                parsedPlasmidRegion.AddAttribute("Head3D", plasmidRegionNode.Head3D);
            }
            if (plasmidRegionNode.Tail3D != null) {
                parsedPlasmidRegion.AddAttribute("Tail3D", plasmidRegionNode.Tail3D);
            }
            if (plasmidRegionNode.Center3D != null) {
                parsedPlasmidRegion.AddAttribute("Center3D", plasmidRegionNode.Center3D);
            }
            if (plasmidRegionNode.MajorAxisEnd3D != null) {
                parsedPlasmidRegion.AddAttribute("MajorAxisEnd3D", plasmidRegionNode.MajorAxisEnd3D);
            }
            if (plasmidRegionNode.MinorAxisEnd3D != null) {
                parsedPlasmidRegion.AddAttribute("MinorAxisEnd3D", plasmidRegionNode.MinorAxisEnd3D);
            }
            if (plasmidRegionNode.FadePercent != null) {
                parsedPlasmidRegion.AddAttribute("FadePercent", plasmidRegionNode.FadePercent);
            }
            if (plasmidRegionNode.ArrowShaftSpacing != null) {
                parsedPlasmidRegion.AddAttribute("ArrowShaftSpacing", plasmidRegionNode.ArrowShaftSpacing);
            }
            if (plasmidRegionNode.AngularSize != null) {
                parsedPlasmidRegion.AddAttribute("AngularSize", plasmidRegionNode.AngularSize);
            }
            if (plasmidRegionNode.ArrowheadHead != null) {
                parsedPlasmidRegion.AddAttribute("ArrowheadHead", plasmidRegionNode.ArrowheadHead);
            }
            if (plasmidRegionNode.ArrowheadTail != null) {
                parsedPlasmidRegion.AddAttribute("ArrowheadTail", plasmidRegionNode.ArrowheadTail);
            }
            return parsedPlasmidRegion;
        }
        /// <summary>
        /// Updates the page bounding box. If the page does not have
        /// a bounding box, compute it according to the page size.
        /// </summary>
        /// <param name="page">The page object to be checked and possibly edited.</param>
        private void UpdatePageBoundingBox(page page)
        {
            string[] origBoundingBoxCoord = null;
            if (page.BoundingBox != null) {
                origBoundingBoxCoord = page.BoundingBox.Split(' ');
            }

            // A page is resized from its page counts when it has no bounding box, or when both its
            // left and top values are non-zero. A box with a zero left or top edge is kept as
            // given.
            if (page.BoundingBox == null ||
                (page.BoundingBox != null && 
                double.Parse(origBoundingBoxCoord[BOUNDINGBOX_LEFT]) != 0 && !(double.Parse(origBoundingBoxCoord[BOUNDINGBOX_TOP]) == 0))) {
                double bottom = DEFAULT_BOTTOM;
                double right = DEFAULT_RIGHT;
                // HeightPages and WidthPages must be present whenever this branch runs, or
                // double.Parse throws.
                double pagesHigh = Double.Parse(page.HeightPages);
                double pagesWide = Double.Parse(page.WidthPages);
                // Size is the default page (540 by 720) times the page count, minus the overlap
                // shared between adjacent pages. Example: WidthPages 2, HeightPages 1 and
                // PageOverlap 10 give right = 1080 - 10 = 1070 and bottom = 720. The box then
                // reads "0 0 1070 720".
                bottom = bottom * pagesHigh;
                right = right * pagesWide;
                string newBoundingBox;
                if (page.PageOverlap != null) {
                    double pageOverlap = Double.Parse(page.PageOverlap);
                    bottom -= (pagesHigh - 1) * pageOverlap;
                    right -= (pagesWide - 1) * pageOverlap;
                }
                newBoundingBox = "0" + " " + "0" + " " + right + " " + bottom;
                page.BoundingBox = newBoundingBox;
            }
        }

        /// <summary>
        /// Parses a page node.
        /// </summary>
        /// <param name="page">The page node.</param>
        /// <returns>
        ///  ParsedPage the parsed page with all necessary data
        /// </returns>
        private ParsedPage ParsePage(page page)
        {
            // Only top-level pages get a default bounding box. Table pages go straight to the
            // two-argument overload and keep whatever box they carry.
            UpdatePageBoundingBox(page);
            return ParsePage(page, null);
        }

        /// <summary>
        /// Parses the page.
        /// </summary>
        /// <param name="page">The page node.</param>
        /// <param name="superElement">The super element.</param>
        /// <returns>
        ///  ParsedPage the parserd page with all necessary data
        /// </returns>
        private ParsedPage ParsePage(page page, ParsedElement superElement)
        {
            ParsedPage parsedPage = new ParsedPage(pageNumber++);
            parsedPage.Id = page.id;
            double xOffsetValue = double.Parse(xOffset);
            double yOffsetValue = double.Parse(yOffset);
            // The incoming offsets are saved because BoundsInParent replaces them for this page's
            // children. They are restored at the end, so sibling pages and the enclosing page keep
            // their own origin.
            String xOffsetTemp = xOffset;
            String yOffsetTemp = yOffset;
            // Graphics set aside for arrows belong to this page alone, not to the pages in it.
            Dictionary<string, translator.cdxml.dom.graphic> graphicsTemp = graphics;
            graphics = new Dictionary<string, translator.cdxml.dom.graphic>();
            // Each edge is inset by half its stroke width so that borders stay inside the page.
            // The document line width is the default, and a border element overrides its own side.
            // Example: LineWidth 1 with a left border of width 4 gives an inset of 2 on the left
            // and 0.5 on the other sides.
            double bottomWidth = environment.LineWidth / 2;
            double topWidth = environment.LineWidth / 2;
            double leftWidth = environment.LineWidth / 2;
            double rightWidth = environment.LineWidth / 2;
            if (page.BoundingBox != null) {
                if (page.Items != null) {
                    // Borders are scanned before the bounds are computed because their widths
                    // change the insets. They are scanned again in the item loop below, but only
                    // to attach them to the enclosing element.
                    foreach (Object o in page.Items) {
                        if (o is border) {
                            border borderNode = (border)o;
                            if (borderNode.Side.Equals("left")) {
                                leftWidth = double.Parse(borderNode.LineWidth) / 2;
                            } else if (borderNode.Side.Equals("top")) {
                                topWidth = double.Parse(borderNode.LineWidth) / 2;
                            } else if (borderNode.Side.Equals("bottom")) {
                                bottomWidth = double.Parse(borderNode.LineWidth) / 2;
                            } else if (borderNode.Side.Equals("right")) {
                                rightWidth = double.Parse(borderNode.LineWidth) / 2;
                            }
                        }
                    }
                }
                string[] boundingBoxString = page.BoundingBox.Split(' ');
                // A table page's box is in its own coordinates, which BoundsInParent places in the
                // parent, like the page's children.
                double pageXOffset = xOffsetValue;
                double pageYOffset = yOffsetValue;
                if (page.BoundsInParent != null) {
                    pageXOffset += double.Parse(page.BoundsInParent.Split(' ')[BOUNDINGBOX_LEFT]);
                    pageYOffset += double.Parse(page.BoundsInParent.Split(' ')[BOUNDINGBOX_TOP]);
                }
                // assign x1 as minx, x2 as maxx, y1 as miny, and y2 as maxy
                parsedPage.X1 = double.Parse(boundingBoxString[BOUNDINGBOX_LEFT]) + pageXOffset + leftWidth;
                parsedPage.Y1 = double.Parse(boundingBoxString[BOUNDINGBOX_TOP]) + pageYOffset + topWidth;
                parsedPage.X2 = double.Parse(boundingBoxString[BOUNDINGBOX_RIGHT]) + pageXOffset - rightWidth;
                parsedPage.Y2 = double.Parse(boundingBoxString[BOUNDINGBOX_BOTTOM]) + pageYOffset - bottomWidth;
                // SetPageProperties passes null through, so a top-level page (superElement null)
                // is not affected.
                superElement = (ParsedElement)SetPageProperties(superElement);
            }
            if (page.BoundsInParent != null) {
                string boundsInParent = page.BoundsInParent;
                string[] boundsString = boundsInParent.Split(' ');
                // Offsets accumulate. A nested page's BoundsInParent left/top is added to the
                // parent's offset. Example: a parent offset of 100 and a BoundsInParent left of 20
                // give the children an x offset of 120.
                xOffset = Convert.ToString(double.Parse(boundsString[BOUNDINGBOX_LEFT]) + xOffsetValue);
                yOffset = Convert.ToString(double.Parse(boundsString[BOUNDINGBOX_TOP]) + yOffsetValue);
                if (superElement != null) {
                    superElement.AddAttribute("BoundsInParent", boundsInParent);
                }
            }

            if (page.Items != null) {
                foreach (Object o in page.Items) {
                    ParsedElement element = null;
                    // is a border node, parse as such and add it to the elements
                    if (o is border) {
                        // Borders are recorded only on a table page's element. On a top-level
                        // page, only their widths are used.
                        if (superElement != null) {
                            superElement.AddElement(ParseBorder((border)o));
                        }
                    }
                        // o is a fragment node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.fragment) {
                        ParseFragment((translator.cdxml.dom.fragment)o, parsedPage);
                    }
                        // is a group node, parse as such and add it to the elements
                    else if (o is group) {
                        ParseGroup((translator.cdxml.dom.group)o, parsedPage);
                    }
                        // is a TLC Plate, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.tlcplate) {
                         element = (ParsedElement)SetPageProperties(ParseTLCPlate((translator.cdxml.dom.tlcplate) o, parsedPage));
                    }
                        // is a string node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.t) {
                        List<ParsedElement> pElements = ParseText((translator.cdxml.dom.t)o, null);
                        // Only the last element from a top-level text node is added to the page.
                        // With no object tags inside, that is the text element itself.
                        foreach (ParsedElement pElement in pElements)
                            element = (ParsedElement)SetPageProperties(pElement);
                    }
                        // is a reaction logic node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.rlogic) {
                        element = (ParsedElement)SetPageProperties(ParseRLogic((translator.cdxml.dom.rlogic)o));
                    }
                        // is a table node, parse as such and add it to the elements1
                    else if (o is translator.cdxml.dom.table) {
                        element = (ParsedElement)SetPageProperties(ParseTable((translator.cdxml.dom.table)o, parsedPage));
                    }
                        // is a curve node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.curve) {
                        element = (ParsedElement)SetPageProperties(ParseCurve((translator.cdxml.dom.curve)o));
                    }
                        // is an arrow node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.arrow) {
                        element = (ParsedElement)SetPageProperties(ParseArrow((translator.cdxml.dom.arrow)o));
                    }
                        // is a graphic node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.graphic) {
                        translator.cdxml.dom.graphic graphicNode = (translator.cdxml.dom.graphic)o;
                        // A graphic superseded by another id is set aside under that id so the
                        // matching arrow can read it. Dictionary.Add throws if two graphics name
                        // the same target.
                        if (graphicNode.SupersededBy != null) {
                            string target = graphicNode.SupersededBy;
                            graphics.Add(target, graphicNode);
                            // A graphic whose target is not an arrow on this page gets
                            // SupersededBy cleared. That lets CheckUnparsedElements render it on
                            // its own.
                            if (!GraphicHasSupersededByArrow(graphicNode, page)) {
                                graphicNode.SupersededBy = null;
                            }
                        } else {
                            // Attempt to parse a graphic if not, catch exception
                            try {
                                translator.cdxml.dom.graphic graphicToParse = graphicNode;
                                // Always true here, since only graphics without SupersededBy reach
                                // this branch.
                                if (graphicToParse.SupersededBy == null) {
                                    ParsedElement graphic = ParseGraphic(graphicToParse, parsedPage);
                                    parsedPage.AddElement(SetPageProperties(graphic));
                                }
                            } catch (ElementNotSupportedException) {
                                // this is currently not supported, ignore it
                            }
                        }
                    }
                        // Is an embedded object node
                    else if (o is translator.cdxml.dom.embeddedobject) {
                        translator.cdxml.dom.embeddedobject embeddedObject = (embeddedobject)o;
                        parsedPage.AddElement(SetPageProperties(ParseEmbeddedObject(embeddedObject, embeddedObject.id, false)));
                    }
                        // is a StoichiometryGrid node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.stoichiometrygrid) {
                        List<ParsedElement> stoichiometryGridTableElements;
                        stoichiometryGridTableElements = ParseStoichiometryGrid((stoichiometrygrid)o);
                        foreach (ParsedElement pElement in stoichiometryGridTableElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is an object tag node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.objecttag) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseObjectTag((objecttag)o, null);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is a spectrum node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.spectrum) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseSpectrum((translator.cdxml.dom.spectrum)o);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is an alternative group node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.altgroup) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseAlternativeGroup((translator.cdxml.dom.altgroup)o, parsedPage);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is a constraint node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.constraint) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseConstraint((translator.cdxml.dom.constraint)o);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is a geometry node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.geometry) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseGeometric((translator.cdxml.dom.geometry)o);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // is a BioShape node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.bioshape) {
                        parsedPage.AddElement(SetPageProperties(ParseBioShape((translator.cdxml.dom.bioshape)o)));
                    }
                        // is a plasmidmap node, parse as such and add it to the elements
                    else if (o is translator.cdxml.dom.plasmidmap) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParsePlasmidmap((translator.cdxml.dom.plasmidmap)o, parsedPage);
                        foreach (ParsedElement pElement in parsedElements) {
                            parsedPage.AddElement(SetPageProperties(pElement));
                        }
                    }
                        // finally, add the single element parsed from this node, if any
                    if (element != null) {
                        parsedPage.AddElement(element);
                    }
                }
            }

            // Parse the graphics that were set aside but not superseded by an arrow.
            CheckUnparsedElements(parsedPage);
            // we are done with the page processing, so we restore the old parsedxoffset and parsedyoffset
            xOffset = xOffsetTemp;
            yOffset = yOffsetTemp;
            graphics = graphicsTemp;
            return parsedPage;
        }

        /// <summary>
        /// Checks the unparsed elements.
        /// </summary>
        /// <param name="currentPage">The current page.</param>
        public void CheckUnparsedElements(ParsedPage currentPage)
        {
            // Graphics still held in the table that no arrow superseded.
            List<translator.cdxml.dom.graphic> graphicList = new List<translator.cdxml.dom.graphic>(graphics.Values);

            try {
                foreach (translator.cdxml.dom.graphic graphic in graphicList) {
                    // Graphics still marked as superseded are skipped. One unsupported graphic
                    // ends the loop for the graphics after it, because the catch is outside the
                    // loop.
                    if (graphic.SupersededBy == null) {
                        ParsedElement parsedGraphic = ParseGraphic(graphic, currentPage);
                        currentPage.AddElement(SetPageProperties(parsedGraphic));
                    }
                }
            } catch (ElementNotSupportedException) {
                // graphic is not supported, ignore it
            }
        }
        /// <summary>
        /// Checks whether the graphic is superseded by an arrow on the page.
        /// </summary>
        /// <param name="graphic">The graphic.</param>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        private bool GraphicHasSupersededByArrow(graphic graphic, page page)
        {
            bool matchingArrow = false;
            // Only arrows that are direct children of the page count. An arrow inside a group does
            // not match.
            foreach (object o in page.Items) {
                if (o is arrow) {
                    arrow arrowNode = (arrow)o;
                    if (graphic.SupersededBy != null && graphic.SupersededBy.Equals(arrowNode.id)) {
                        matchingArrow = true;
                    }
                }
            }
            return matchingArrow;
        }

        /// <summary>
        /// Sets the page x and y offset attributes one page.
        /// </summary>
        /// <param name="element">The parsed element.</param>
        /// <returns>
        /// The parsed element with added x offset and y offset attributes
        /// </returns>
        private IParsedObject SetPageProperties(IParsedObject element)
        {
            if (element != null) {
                // Offsets are stored as the current strings. They are copied at call time, so
                // later offset changes do not reach elements already parsed.
                element.AddAttribute("XOffset", xOffset);
                element.AddAttribute("YOffset", yOffset);
                // Each call adds the current table z offset to the element's own Z. An element
                // passed through twice gets the offset twice.
                element.ZOrder = element.ZOrder + zOrder;
                return element;
            } else {
                return null;
            }
        }
        /// <summary>
        /// Sets the page x and y offset attributes one page.
        /// </summary>
        /// <param name="element">The parsed element.</param>
        /// <returns>
        /// The parsed element with added x offset and y offset attributes
        /// </returns>
        private ParsedElement SetPageOffset(ParsedElement element)
        {
            // Unlike SetPageProperties, this leaves ZOrder alone.
            if (element != null) {
                element.AddAttribute("XOffset", xOffset);
                element.AddAttribute("YOffset", yOffset);
                return element;
            } else {
                return null;
            }
        }
        /// <summary>
        /// Sets the page x and y offset attributes one page.
        /// </summary>
        /// <param name="node">The chemical node.</param>
        /// <returns>
        /// The node with its modified p attribute based on the x and y offset.
        /// </returns>
        private n SetPageOffset(n node)
        {
            if (node != null) {
                // The node's position attribute itself is rewritten with the offset already added.
                // The node must therefore go through this only once, or its position shifts twice.
                Point nodeCoordinateOffset = translator.processors.cdxml.CDXMLProcessor<Environment>.ParseCoords(node.p, null);
                nodeCoordinateOffset.X = nodeCoordinateOffset.X + double.Parse(xOffset);
                nodeCoordinateOffset.Y = nodeCoordinateOffset.Y + double.Parse(yOffset);
                node.p = nodeCoordinateOffset.X + " " + nodeCoordinateOffset.Y;
                return node;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Parses a border.
        /// </summary>
        /// <param name="border">The border.</param>
        /// <returns>
        /// ParsedElement border with all necessary data
        /// </returns>
        private ParsedElement ParseBorder(border border)
        {
            ParsedElement parsedBorder = new ParsedElement();
            parsedBorder.Id = border.id;
            parsedBorder.Name = "Border";
            parsedBorder.AddAttribute("Side", border.Side);
            if (border.LineType != null) {
                parsedBorder.AddAttribute("LineType", border.LineType);
            }
            if (border.LineWidth != null) {
                parsedBorder.AddAttribute("LineWidth", border.LineWidth);
            }
            // Obtain the border color
            parsedBorder.AddElement(ParseColor(border.fgRGBA, border.color));

            return parsedBorder;
        }

        /// <summary>
        /// Parses the stoichiometrical grid. The grid will be a table consisting of multiple stoichiometrical components.
        /// Each component corresponds to a table cell.
        /// </summary>
        /// <param name="grid">Stoichiometry Table</param>
        /// <returns> List of the elements within the grid</returns>
        private List<ParsedElement> ParseStoichiometryGrid(stoichiometrygrid grid)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            ParsedElement stoichiometryGrid = new ParsedElement();
            stoichiometryGrid.Environment = environment;
            stoichiometryGrid.Id = grid.id;
            stoichiometryGrid.Name = "StoichiometryGrid";
            stoichiometryGrid.AddElement(ParseColor(grid.fgRGBA, grid.color));
            stoichiometryGrid.ZOrder = int.Parse(grid.Z);
            stoichiometryGrid.AddAttribute("P", grid.p);
            // The document's bounding box is passed as the page width. It is null when the
            // document has none, because documentElement only holds it when present.
            stoichiometryGrid.AddAttribute("PageWidth", documentElement.GetAttribute("BoundingBox"));
            // assigning the elements in the table
            int padSize = (grid.Items.Length.ToString()).Length;
            foreach (Object o in grid.Items) {
                // elements within a stoichimetry table are called components
                if (o is translator.cdxml.dom.sgcomponent) {
                    translator.cdxml.dom.sgcomponent componentNode = (translator.cdxml.dom.sgcomponent)o;
                    if (!componentNode.Visible.Equals(NOT_VISIBLE)) {
                        ParsedElement sgComponent = new ParsedElement();
                        sgComponent.Id = ZeroPadString(componentNode.id, padSize);
                        sgComponent.Name = "Component";
                        sgComponent.AddAttribute("Width", componentNode.Width);
                        if (componentNode.ComponentIsHeader != null) {
                            sgComponent.AddAttribute("Header", componentNode.ComponentIsHeader);
                        }
                        if (componentNode.ComponentIsReactant != null) {
                            sgComponent.AddAttribute("ComponentIsReactan", componentNode.ComponentIsReactant);
                        }
                        foreach (object subObject in componentNode.Items) {
                            if (subObject is sgdatum) {
                                translator.cdxml.dom.sgdatum sgDatum = (translator.cdxml.dom.sgdatum)subObject;
                                // Only data marked exactly "yes" are read. Each tag's text gets a
                                // placeholder on the component, and hidden text is not parsed.
                                if (sgDatum.Visible.Equals("yes")) {
                                    foreach (object o2 in sgDatum.Items) {
                                        if (o2 is translator.cdxml.dom.objecttag) {
                                            objecttag objectTag = (objecttag)o2;
                                            foreach (translator.cdxml.dom.t t2 in objectTag.t) {
                                                ParsedElement sgDatumComponent = new ParsedElement();
                                                sgDatumComponent.Id = ZeroPadString(t2.id, SGDATUM_NUMBER_OF_DIGITS);
                                                sgDatumComponent.Name = "TextComponent";
                                                sgDatumComponent.AddAttribute("BoundingBox", t2.BoundingBox);
                                                sgComponent.AddElement(sgDatumComponent);
                                                if (!t2.Visible.Equals(NOT_VISIBLE)) {
                                                    parsedElements.AddRange(ParseText(t2, grid.Z));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        stoichiometryGrid.AddElement(sgComponent);
                    }
                }
            }
            parsedElements.Add(stoichiometryGrid);
            return parsedElements;
        }
        
        /// <summary>
        /// Parses an objectTag node. Object tags are annotations on structures such as reaction roles.
        /// </summary>
        /// <param name="objectTag">objectTag node to parse.</param>
        /// <param name="owner">parent node of objecttag, used to obtain ZOrder data.</param>
        /// <returns>ParsedElement the parsed element with all necessary data</returns>
        private List<ParsedElement> ParseObjectTag(objecttag objectTag, ParsedElement owner)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            List<ParsedElement> children = new List<ParsedElement>();
            ParsedElement parsedElement = new ParsedElement();
            // Object tag ids come from one counter shared by the whole parse: ObjectTag1,
            // ObjectTag2, …
            objectTagID++;
            parsedElement.Id = "ObjectTag" + objectTagID.ToString();
            parsedElement.Environment = environment;
            parsedElement.Name = "ObjectTag";
            if (owner != null) {
                parsedElement.Owner = owner;
                parsedElement.AddAttribute("OwnerId", owner.Id);
            }
            if (objectTag.DisplayName != null) {
                parsedElement.AddAttribute("DisplayName", objectTag.DisplayName);
            }
            if (objectTag.Name != null) {
                parsedElement.AddAttribute("Name", objectTag.Name);
            }
            if (objectTag.Persistent != null) {
                parsedElement.AddAttribute("Persistent", objectTag.Persistent);
            }
            if (objectTag.PositioningAngle != null) {
                parsedElement.AddAttribute("PositioningAngle", objectTag.PositioningAngle);
            }
            if (objectTag.PositioningOffset != null) {
                parsedElement.AddAttribute("PositioningOffset", objectTag.PositioningOffset);
            }
            if (objectTag.PositioningType != null) {
                parsedElement.AddAttribute("PositioningType", objectTag.PositioningType);
            }
            if (objectTag.TagType != null) {
                parsedElement.AddAttribute("TagType", objectTag.TagType);
            }
            parsedElement.AddAttribute("TagTypeSpecified", objectTag.TagTypeSpecified.ToString());
            if (objectTag.Tracking != null) {
                parsedElement.AddAttribute("Tracking", objectTag.Tracking);
            }
            if (objectTag.Value != null) {
                parsedElement.Value = objectTag.Value;
            }
            bool visible = false;
            if (objectTag.t != null) {
                foreach (translator.cdxml.dom.t node in objectTag.t) {
                    foreach (object o in node.Items) {
                        // A t counts as visible only if it holds an s run with non-empty text.
                        if (o is s && ((translator.cdxml.dom.s)o).Text != null && !((translator.cdxml.dom.s)o).Text.Equals("")) {
                            visible = true;
                        }
                    }
                    // With an owner, visible is never reset. After the first visible t, later ones
                    // are parsed too, one level above the owner's Z.
                    if (visible) {
                        if (owner != null) {
                            children.AddRange(ParseText(node,owner.ZOrder.ToString()));
                        } else {
                            children.AddRange(ParseText(node,null));
                            // Without an owner, each t is judged on its own.
                            visible = false;
                        }
                    }
                }
            }
            parsedElement.AddAllElements(children);
            parsedElements.Add(parsedElement);
            return parsedElements;
        }

        /// <summary>
        /// Gets the Z order of a bond joined to an object.
        /// </summary>
        /// <param name="basisObjects">String representing bonds joined to an object.</param>
        /// <param name="elementZOrder">Z order of the element.</param>
        /// <returns>an integer Z order</returns>
        private int GetZOrderFromBasisObjects(string basisObjects, int elementZOrder)
        {
            int basisObjectsZOrder = 0;
            // Entries are space-separated ids. Example: bonds joined to the listed ids with Z 4
            // and 7, on an element with Z 5, give 7.
            string[] bondsToAtoms = basisObjects.Trim().Split(' ');
            for (int i = 0; i < bondsToAtoms.Length; i++) {
                string bondToAtom = bondsToAtoms[i];
                int bondZOrder = 0;
                List<ParsedElement> joinedBonds = environment.GetJoinedBonds(bondToAtom);
                if (joinedBonds != null) {
                    for (int j = 0; j < joinedBonds.Count; j++) {
                        bondZOrder = environment.GetJoinedBonds(bondToAtom)[j].ZOrder;
                        if (bondZOrder > basisObjectsZOrder) {
                            basisObjectsZOrder = bondZOrder;
                        }
                    }
                }
            }
            // The element's own Z is the floor, so the result is never below it.
            basisObjectsZOrder = (basisObjectsZOrder > elementZOrder) ? basisObjectsZOrder : elementZOrder;
            return basisObjectsZOrder;
        }

        /// <summary>
        /// Parses a spectrum node.
        /// </summary>
        /// <param name="spectrumTag">spectrum node</param>
        /// <returns>ParsedElement which is the parsed spectrum</returns>
        private List<ParsedElement> ParseSpectrum(translator.cdxml.dom.spectrum spectrumTag)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            ParsedElement parsedSpectrum = new ParsedElement();
            parsedSpectrum.Environment = this.environment;
            parsedSpectrum.Id = spectrumTag.id;
            parsedSpectrum.Name = "Spectrum";

            // set the ZOrder
            if (spectrumTag.Z != null) {
                parsedSpectrum.ZOrder = int.Parse(spectrumTag.Z);
            }

            // set the default spectrum settings
            if (spectrumTag.XSpacing != null) {
                parsedSpectrum.AddAttribute("XSpacing", spectrumTag.XSpacing);
            }
            if (spectrumTag.XLow != null) {
                parsedSpectrum.AddAttribute("XLow", spectrumTag.XLow);
            }
            if (spectrumTag.BoundingBox != null) {
                parsedSpectrum.AddAttribute("BoundingBox", spectrumTag.BoundingBox);
            }
            if (spectrumTag.XAxisLabel != null) {
                parsedSpectrum.AddAttribute("XAxisLabel", spectrumTag.XAxisLabel);
            }
            if (spectrumTag.YAxisLabel != null) {
                parsedSpectrum.AddAttribute("YAxisLabel", spectrumTag.YAxisLabel);
            }
            if (spectrumTag.XType != null) {
                parsedSpectrum.AddAttribute("XType", spectrumTag.XType);
            }
            if (spectrumTag.YType != null) {
                parsedSpectrum.AddAttribute("YType", spectrumTag.YType);
            }
            if (spectrumTag.Class != null) {
                parsedSpectrum.AddAttribute("Class", spectrumTag.Class);
            }
            parsedSpectrum.AddElement(ParseColor(spectrumTag.fgRGBA, spectrumTag.color));

            StringBuilder rawData = new StringBuilder();
            foreach (Object o in spectrumTag.Text) {
                // Plain text pieces are joined as the raw spectrum data, and embedded tags become
                // separate elements owned by the spectrum.
                if (o is String) {
                    rawData.Append(o);
                } else if (o is objecttag) {
                    // Parse the table if it exists
                    List<ParsedElement> arrayOfElements = ParseObjectTag((objecttag)o, parsedSpectrum);
                    foreach (ParsedElement element in arrayOfElements) {
                        parsedElements.Add(element);
                    }
                }
            }
            // set the raw spectrum data
            parsedSpectrum.Value = rawData.ToString();
            parsedElements.Add(parsedSpectrum);
            return parsedElements;
        }

        /// <summary>
        /// Parses an Alternative Group node
        /// </summary>
        /// <param name="group">AltGroup node.</param>
        /// <param name="currentPage">The page that currently is being parsed.</param>
        /// <returns> ParsedElement the parsed obj with all necessary data</returns>
        private List<ParsedElement> ParseAlternativeGroup(translator.cdxml.dom.altgroup group, ParsedPage currentPage)
        {
            List<ParsedElement> parsedElements = new List<ParsedElement>();
            ParsedElement alternativeGroup = new ParsedElement();
            alternativeGroup.Environment = environment;
            alternativeGroup.Name = "AlternativeGroup";
            alternativeGroup.Id = "AlternativeGroup" + group.id;
            alternativeGroup.AddAttribute("GroupFrame", group.GroupFrame);
            alternativeGroup.AddAttribute("TextFrame", group.TextFrame);
            if (group.Z != null) {
                alternativeGroup.ZOrder = int.Parse(group.Z);
            }
            // obtain node data
            foreach (object o in group.Items) {
                if (o is translator.cdxml.dom.t) {
                    List<ParsedElement> textNodes;
                     textNodes = ParseText((translator.cdxml.dom.t)o, group.Z);
                    // The group takes its colour from the first text element's colour. Without Z,
                    // it also takes that text's Z.
                    alternativeGroup.AddElement(textNodes[0].GetElements ("Color") [0]);
                    if (group.Z == null) {
                        alternativeGroup.ZOrder = textNodes[0].ZOrder;
                    }
                    parsedElements.AddRange(textNodes);
                } else if (o is translator.cdxml.dom.fragment) {
                    // Fragments inside an alternative group go straight to the page and are not
                    // returned in the list.
                    ParseFragment((translator.cdxml.dom.fragment)o, currentPage);
                }
            }
            parsedElements.Add(alternativeGroup);
            return parsedElements;
        }

        /// <summary>
        /// Parses a constraint node.
        /// </summary>
        /// <param name="constraint">constraint node.</param>
        /// <returns>ParsedElement the parsed element with all necessary data</returns>
        public List<ParsedElement> ParseConstraint(translator.cdxml.dom.constraint constraint)
        {
            List<ParsedElement> children = new List<ParsedElement>();
            ParsedElement parsedConstraint = new ParsedElement();
            parsedConstraint.Environment = this.environment;
            parsedConstraint.Id = constraint.id;
            parsedConstraint.Name = "Constraint";
            parsedConstraint.AddAttribute("ConstraintTyep", constraint.ConstraintType);
            parsedConstraint.AddAttribute("ConstraintMin", constraint.ConstraintMin);
            parsedConstraint.AddAttribute("ConstraintMax", constraint.ConstraintMax);
            parsedConstraint.AddAttribute("BasisObject", constraint.BasisObjects);
            // Constraints and geometries require Z. Their final Z is raised to the highest joined
            // bond on their basis objects.
            int constraintZOrder = int.Parse(constraint.Z);
            if (constraint.BasisObjects != null) {
                constraintZOrder = GetZOrderFromBasisObjects(constraint.BasisObjects, constraintZOrder);
            }
            parsedConstraint.ZOrder = constraintZOrder;
            if (constraint.HashSpacing != null) {
                parsedConstraint.AddAttribute("HashSpacing", constraint.HashSpacing);
            }
            if (constraint.LineWidth != null) {
                parsedConstraint.AddAttribute("LineWidth", constraint.LineWidth);
            }
            parsedConstraint.AddElement(ParseColor(constraint.fgRGBA, constraint.color));
            // Obtain the ObjectTag Value for this node.
            foreach (object o in constraint.Items) {
                if (o is objecttag) {
                    List<ParsedElement> parsedElements;
                    parsedElements = ParseObjectTag((objecttag)o, parsedConstraint);
                    children.AddRange(parsedElements);
                }
            }
            children.Add(parsedConstraint);
            return children;
        }

        /// <summary>
        /// Parses a geometry node.
        /// </summary>
        /// <param name="geometry">geometry node.</param>
        /// <returns>ParsedElement the parsed element with all necessary data</returns>
        public List<ParsedElement> ParseGeometric(translator.cdxml.dom.geometry geometry)
        {
            List<ParsedElement> children = new List<ParsedElement>();
            ParsedElement parsedGeometry = new ParsedElement();
            parsedGeometry.Environment = environment;
            parsedGeometry.Name = "Geometry";
            parsedGeometry.Id = geometry.id;
            if (geometry.LineWidth != null) {
                parsedGeometry.AddAttribute("LineWidth", geometry.LineWidth);
            }
            parsedGeometry.AddAttribute("GeometryType", geometry.GeometricFeature);
            int geometryZOrder = int.Parse(geometry.Z);
            if (geometry.BasisObjects != null) {
                geometryZOrder = GetZOrderFromBasisObjects(geometry.BasisObjects, geometryZOrder);
            }
            parsedGeometry.ZOrder = geometryZOrder;
            parsedGeometry.AddAttribute("BasisObject", geometry.BasisObjects);
            if (geometry.RelationValue != null) {
                parsedGeometry.AddAttribute("RelationValue", geometry.RelationValue);
            }
            if (geometry.BoundingBox != null) {
                parsedGeometry.AddAttribute("BoundingBox", geometry.BoundingBox);
            }
            // The geometry is registered by id before its tags are parsed.
            environment.AddGeometricPlaneObject(geometry.id, parsedGeometry);
            parsedGeometry.AddElement(ParseColor(geometry.fgRGBA, geometry.color));
            // Obtain ObjectTag Value if one exists.
            if (geometry.Items != null) {
                foreach (object o in geometry.Items) {
                    if (o is objecttag) {
                        List<ParsedElement> parsedElements;
                        parsedElements = ParseObjectTag((objecttag)o, parsedGeometry);
                        children.AddRange(parsedElements);
                    }
                }
            }
            children.Add(parsedGeometry);
            return children;
        }

        /// <summary>
        /// Parses a BioShape node.
        /// </summary>
        /// <param name="bioShape">bioShape node.</param>
        /// <returns>ParsedElement the parsed element with all necessary data</returns>
        public ParsedElement ParseBioShape(translator.cdxml.dom.bioshape bioShape)
        {
            ParsedElement parsedBioShape = new ParsedElement();
            parsedBioShape.Environment = environment;
            parsedBioShape.Id = bioShape.id;
            // BioShapeType is required. The four membrane types share one name, and any other type
            // uses its own value as the name.
            if (bioShape.BioShapeType.Equals("MembraneLine") || bioShape.BioShapeType.Equals("MembraneArc") ||
                bioShape.BioShapeType.Equals("MembraneEllipse") || bioShape.BioShapeType.Equals("MembraneMicelle")) {
                parsedBioShape.Name = "OrnamentedBioShape";
            } else {
                parsedBioShape.Name = bioShape.BioShapeType;
            }
            if (bioShape.xyz != null) {
                parsedBioShape.AddAttribute("Position", bioShape.xyz);
            }
            if (bioShape.BioShapeType != null) {
                parsedBioShape.AddAttribute("BioShapeType", bioShape.BioShapeType);
            }
            if (bioShape.MajorAxisEnd3D != null) {
                parsedBioShape.AddAttribute("MajorAxisEnd3D", bioShape.MajorAxisEnd3D);
            }
            if (bioShape.MinorAxisEnd3D != null) {
                parsedBioShape.AddAttribute("MinorAxisEnd3D", bioShape.MinorAxisEnd3D);
            }
            if (bioShape.FadePercent != null) {
                parsedBioShape.AddAttribute("FadePercent", bioShape.FadePercent);
            }
            if (bioShape.BoundingBox != null) {
                parsedBioShape.AddAttribute("BoundingBox", bioShape.BoundingBox);
            }
            if (bioShape.Z != null) {
                parsedBioShape.ZOrder = int.Parse(bioShape.Z);
            }
            if (bioShape.NeckWidth != null) {
                parsedBioShape.AddAttribute("NeckWidth", bioShape.NeckWidth);
            }
            if (bioShape.CylinderWidth != null) {
                parsedBioShape.AddAttribute("CylinderWidth", bioShape.CylinderWidth);
            }
            if (bioShape.CylinderHeight != null) {
                parsedBioShape.AddAttribute("CylinderHeight", bioShape.CylinderHeight);
            }
            if (bioShape.CylinderDistance != null) {
                parsedBioShape.AddAttribute("CylinderDistance", bioShape.CylinderDistance);
            }
            if (bioShape.PipeWidth != null) {
                parsedBioShape.AddAttribute("PipeWidth", bioShape.PipeWidth);
            }
            if (bioShape.HelixProteinExtra != null) {
                parsedBioShape.AddAttribute("HelixProteinExtra", bioShape.HelixProteinExtra);
            }
            if (bioShape.FillType != null) {
                parsedBioShape.AddAttribute("FillType", bioShape.FillType);
            }
            if (bioShape.LineType != null) {
                parsedBioShape.AddAttribute("LineType", bioShape.LineType);
            }
            if (bioShape.LineWidth != null) {
                parsedBioShape.AddAttribute("LineWidth", bioShape.LineWidth);
            }
            if (bioShape.BoldWidth != null) {
                parsedBioShape.AddAttribute("BoldWidth", bioShape.BoldWidth);
            }
            if (bioShape.HashSpacing != null) {
                parsedBioShape.AddAttribute("HashSpacing", bioShape.HashSpacing);
            }
            if (bioShape.DNAWaveHeight != null) {
                parsedBioShape.AddAttribute("DNAWaveHeight", bioShape.DNAWaveHeight);
            }
            if (bioShape.DNAWaveLength != null) {
                parsedBioShape.AddAttribute("DNAWaveLength", bioShape.DNAWaveLength);
            }
            if (bioShape.DNAWaveOffset != null) {
                parsedBioShape.AddAttribute("DNAWaveOffset", bioShape.DNAWaveOffset);
            }
            if (bioShape.DNAWaveWidth != null) {
                parsedBioShape.AddAttribute("DNAWaveWidth", bioShape.DNAWaveWidth);
            }
            if (bioShape.MembraneElementSize != null) {
                parsedBioShape.AddAttribute("MembraneElementSize", bioShape.MembraneElementSize);
            }
            if (bioShape.MembraneStartAngle != null) {
                parsedBioShape.AddAttribute("MembraneStartAngle", bioShape.MembraneStartAngle);
            }
            if (bioShape.MembraneEndAngle != null) {
                parsedBioShape.AddAttribute("MembraneEndAngle", bioShape.MembraneEndAngle);
            }
            if (bioShape.GproteinUpperHeight != null) {
                parsedBioShape.AddAttribute("GproteinUpperHeight", bioShape.GproteinUpperHeight);
            }
            if (bioShape.GproteinLowerHeight != null) {
                parsedBioShape.AddAttribute("GproteinLowerHeight", bioShape.GproteinLowerHeight);
            }
            if (bioShape.EnzymeReceptorSize != null) {
                parsedBioShape.AddAttribute("EnzymeReceptorSize", bioShape.EnzymeReceptorSize);
            }
            parsedBioShape.AddElement(ParseColor(bioShape.fgRGBA, bioShape.color));
            // Curve children are numbered from 10, so the first ids are "10", "11", …
            int i = 10;
            if (bioShape.Items != null) {
                foreach (Object o in bioShape.Items) {
                    if (o is curve) {
                        curve curveObject = (curve)o;
                        ParsedElement bioShapeCurveObject = new ParsedElement();
                        bioShapeCurveObject.Id = Convert.ToString(i++);
                        bioShapeCurveObject.Name = "Curve";
                        if (curveObject.LineType != null) {
                            bioShapeCurveObject.AddAttribute("LineType", curveObject.LineType);
                        }
                        if (curveObject.FillType != null) {
                            bioShapeCurveObject.AddAttribute("FillType", curveObject.FillType);
                        }
                        if (curveObject.FadePercent != null) {
                            bioShapeCurveObject.AddAttribute("FadePercent", curveObject.FadePercent);
                        }
                        bioShapeCurveObject.AddElement(ParseColor(curveObject.fgRGBA, curveObject.color));
                        parsedBioShape.AddElement(bioShapeCurveObject);
                    }
                }
            }
            return parsedBioShape;
        }

        /// <summary>
        /// used to generate consistent key sets
        /// </summary>
        /// <param name="keyString">zero-padded string</param>
        /// <param name="numberOfDigits">number of zeros to queue in front of key string</param>
        /// <returns>the keyString padded with keyString zeroes at the beginning to ensure ordering.</returns>
        public static string ZeroPadString(string keyString, int numberOfDigits)
        {
            // Keys already as long as or longer than the width are returned unchanged. Example:
            // ("7", 3) gives "007" and ("1234", 3) gives "1234".
            int numberOfZeros = numberOfDigits - keyString.Length;
            StringBuilder padGenerator = new StringBuilder();
            for (int i = 0; i < numberOfZeros; i++) {
                padGenerator.Append('0');
            }
            return padGenerator.Append(keyString).ToString();
        }
        #endregion
        
        #region Protected and Private Members

        #region Id and Lookup Tables
        private int lastFontId = 0;
        private Dictionary<string, translator.cdxml.dom.font> fonts = new Dictionary<string, translator.cdxml.dom.font>();
        private Dictionary<string, translator.cdxml.dom.color> colors = new Dictionary<string, translator.cdxml.dom.color>();
        /// <summary>
        /// Graphics set aside by the id of the arrow that supersedes them. Entries are removed when
        /// that arrow is parsed.
        /// </summary>
        private Dictionary<string, translator.cdxml.dom.graphic> graphics = new Dictionary<string, translator.cdxml.dom.graphic>();
        private ParsedStructure resultingStructure;
        private translator.processors.ProcessorFactory processorFactory;
        private translator.sources.ISource parseableSource;
        /// <summary>
        /// Offsets are kept as strings and parsed again wherever they are used. "0" means no
        /// offset.
        /// </summary>
        private string xOffset = "0";
        private string yOffset = "0";
        /// <summary>
        /// This is the extra Z that SetPageProperties adds while a table's pages are parsed. It is
        /// 0 outside tables.
        /// </summary>
        private int zOrder = 0;
        private int pageNumber = 1;
        private int objectTagID = 0;
        /// <value> 
        /// String that represents the serialized labelFont of the document 
        /// this is used to find the text sizes of dynamic values in the stereo labels
        /// </value>
        private string labelFontIndex;
        private string captionFontIndex;
        /// <value> Parsed document element to hold document properties (like the background color). </value>
        private ParsedElement documentElement;
        private translator.cddom.properties.DocumentProperties documentProperties;
        private System.Xml.Serialization.XmlSerializer serializer;

        private CDXMLEnvironment environment;

        #endregion

        #region XML Reader Internals
        private static System.Xml.XmlReader internalXMLReader;
        #endregion
        #endregion
    }
}
