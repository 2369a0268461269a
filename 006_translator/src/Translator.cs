/*
 * Turns the parser's parsed structure into a Document of pages, layers and shapes. Translate asks
 * the assigned parser to parse, copies its document properties, sends each top-level parsed page
 * through TranslatePage, then widens the document's bounding box to the union of every page's
 * shape bounds. TranslatePage builds one page with a single layer, recurses into nested parsed
 * pages, and turns each remaining element into a shape through the parser's ProcessorFactory and
 * the ShapeBuilderFactory singleton. Parser must be set before Translate is called; Translate does
 * not read Source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using translator.cddom;
using translator.cddom.properties;
using translator.graphics;
using translator.graphics.shapes;
using translator.graphics.shapes.builders;
using translator.graphics.shapes.builders.configurations;
using translator.processors;
using translator.sources;
using translator.utils;

namespace translator
{
	public class Translator
	{
		private ISource mySourceToTranslate;
		private IParser myChosenParser;

		private Document myResultingDocument;

		#region Constructors

		public Translator()
		{

		}
		#endregion

		/// <summary>
		/// Translates the current chosen legacy format file into a CDDOM structure
		/// representing each legacy element and attributes.
		/// </summary>
		/// <exception cref="TranslatorException">
		/// Occurs when the internal parser (of legacy file format) generates an error
		/// while parsing the source file.
		/// </exception>
		public void Translate()
		{
			// This changes the culture of the calling thread and not only for this call:
			// formatting and parsing on this thread follow en-US rules from here on.
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			// Each call starts a fresh Document, replacing any earlier result, including one
			// assigned through the Document property.
			myResultingDocument = new Document();

			// Parse has to run before DocumentProperties, ProcessorFactory and ParsedStructure are
			// read below; with no parser set this line throws NullReferenceException.
			myChosenParser.Parse();
			myResultingDocument.Properties = myChosenParser.DocumentProperties;

			ProcessorFactory processorFactory = this.myChosenParser.ProcessorFactory;

			// Only top-level objects that are IParsedPage are translated; anything else at this
			// level is skipped.
			foreach (IParsedObject currentObject in this.myChosenParser.ParsedStructure.GetElements())
			{
				if (currentObject is IParsedPage)
				{
                    // The shown TranslatePage always returns exactly one page, because nested
                    // pages go inside that page's layer rather than into the list.
                    List<Page> pages = TranslatePage((IParsedPage)currentObject, processorFactory);
                    foreach (Page page in pages)
                    {
                        this.myResultingDocument.AddPage(page);
                    }
				}
			}

			// The starting box comes from the parser's properties and may be null;
			// GetUnionOfBounds treats null as empty, so the first page with shapes then supplies
			// the box.
			BoundingBox documentBounds = myResultingDocument.Properties.BoundingBox;

			// CALCULATE DOCUMENT BOUNDING BOX
			foreach (Page page in myResultingDocument.Pages)
			{
				documentBounds = GetUnionOfBounds(documentBounds, GetMaxBounds(page));
			}
			
			// The result is still null only when the parser gave no box and no page holds a shape;
			// in that case the existing value is left as it is.
			if (documentBounds != null)
			{
				myResultingDocument.Properties.BoundingBox = documentBounds;
			}
		}

		/// <summary>
		/// A Shape yields its own box, and a Page yields the union over every content of every
		/// layer, recursing into nested pages. Any other content, or a page without shapes, yields
		/// null. The page's own BoundingBox is not part of the result.
		/// </summary>
		private BoundingBox GetMaxBounds(ILayerContent currentLayerContent)
		{
			BoundingBox boundingBox = null;

			if (currentLayerContent is Shape)
			{
				boundingBox = ((Shape)currentLayerContent).GetBoundingBox();
			}
			else if (currentLayerContent is Page)
			{
				foreach (Layer layer in ((Page)currentLayerContent).Layers)
				{
					foreach (ILayerContent layerContent in layer.Contents)
					{
						boundingBox = GetUnionOfBounds(boundingBox, GetMaxBounds(layerContent));

					}
				}
			}
			return boundingBox;
		}

		/// <summary>
		/// Returns the smallest box that holds both, taking Position as the low corner and
		/// Width/Height as extents. Example: (0,0) 10x5 and (4,-2) 10x3 give min (0,-2), far
		/// corners (10,5) and (14,1), so max (14,5) and the result is (0,-2) 14x7.
		/// </summary>
		public static BoundingBox GetUnionOfBounds(BoundingBox firstBoundingBox, BoundingBox secondBoundingBox)
		{
			BoundingBox boundingBox = null;

			Point minPosition = new Point();
			Point maxPosition = new Point();

			// When both are null the result is null; when only one is null the other instance
			// itself is returned.
			if (firstBoundingBox == null)
			{
				boundingBox = secondBoundingBox;
			}
			else if (secondBoundingBox == null)
			{
				boundingBox = firstBoundingBox;
			}
			else
			{
				// POSITIONS
				if (firstBoundingBox.Position.X < secondBoundingBox.Position.X)
				{
					minPosition.X = firstBoundingBox.Position.X;
				}
				else
				{
					minPosition.X = secondBoundingBox.Position.X;
				}
				if (firstBoundingBox.Position.Y < secondBoundingBox.Position.Y)
				{
					minPosition.Y = firstBoundingBox.Position.Y;
				}
				else
				{
					minPosition.Y = secondBoundingBox.Position.Y;
				}

				Point firstMaxPosition =
					new Point(firstBoundingBox.Position.X + firstBoundingBox.Width,
					firstBoundingBox.Position.Y + firstBoundingBox.Height);

				Point secondMaxPosition =
					new Point(secondBoundingBox.Position.X + secondBoundingBox.Width,
					secondBoundingBox.Position.Y + secondBoundingBox.Height);

				if (firstMaxPosition.X > secondMaxPosition.X)
				{
					maxPosition.X = firstMaxPosition.X;
				}
				else
				{
					maxPosition.X = secondMaxPosition.X;
				}
				if (firstMaxPosition.Y > secondMaxPosition.Y)
				{
					maxPosition.Y = firstMaxPosition.Y;
				}
				else
				{
					maxPosition.Y = secondMaxPosition.Y;
				}

				boundingBox =
					new BoundingBox(minPosition, maxPosition.X - minPosition.X, maxPosition.Y - minPosition.Y);
			}

			return boundingBox;
		}

        /// <summary>
        /// Returns a list holding one page. Nested ParsedPage objects are placed inside this page's
        /// first layer, in the order they are parsed.
        /// </summary>
        public List<Page> TranslatePage(IParsedPage parsedPage, ProcessorFactory processorFactory)
		{
            List<Page> components = new List<Page>();

			// INIT PAGE
			Page page = new Page(parsedPage.Id);

            page.ZOrder = parsedPage.ZOrder;

			// INIT FIRST LAYER
			Layer layer = new Layer();

			page.AddLayer(layer);

			// Abs keeps the size non-negative whichever corner comes first, but the position is
			// taken from (X1, Y1) as given, not from the smaller value of each pair.
			double pageHeight = Math.Abs(parsedPage.Y2 - parsedPage.Y1);
			double pageWidth = Math.Abs(parsedPage.X2 - parsedPage.X1);
			
			BoundingBox pageBounds = new BoundingBox(new Point(parsedPage.X1, parsedPage.Y1), pageWidth, pageHeight);

			page.BoundingBox = pageBounds;
            components.Add(page);
			foreach (IParsedObject parsedObject in parsedPage.Elements)
			{
				if (parsedObject is ParsedPage)
				{
                    foreach (Page p in this.TranslatePage((ParsedPage)parsedObject, processorFactory))
                    {
                        layer.AddContent(p);
                    }
				}
				else if (parsedObject is ParsedElement)
				{
					// ParsedBoundObject elements never produce a shape here.
					if (parsedObject is ParsedBoundObject)
					{
						continue;
					}

					ParsedElement element = (ParsedElement)parsedObject;

					// An element produces nothing, and no error is raised, when its processor
					// returns no configuration or the factory returns no builder for that
					// configuration.
					Processor<Environment> processor = processorFactory.GetProcessor(element);
					ShapeBuilderFactory shapeBuilderFactory = ShapeBuilderFactory.Instance;
					ShapeBuilder shapeBuilder = null;

					IShapeBuilderConfiguration configuration = processor.GetResultingConfiguration();
					if (configuration != null)
					{
						shapeBuilder = shapeBuilderFactory.GetBuilder(configuration);

					}
					if (shapeBuilder != null)
					{
						Shape shape = shapeBuilder.Build();
						layer.AddContent(shape);
					}
				}
			}

            return components;
		}
		#region Properties

		public IParser Parser
		{
			set { this.myChosenParser = value; }
			get { return myChosenParser; }
		}

		public ISource Source
		{
			set { this.mySourceToTranslate = value; }
			get { return mySourceToTranslate; }
		}

		public Document Document
		{
			set { this.myResultingDocument = value; }
			get { return myResultingDocument; }
		}
		#endregion
	}
}
