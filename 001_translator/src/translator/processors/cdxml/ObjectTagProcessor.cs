/*
 * Draws an object tag as a group of text lines. Process runs the inherited text processing once
 * for each child element of the tag and wraps the results in one composite with the tag's z order.
 * GetPosition overrides the text anchor: when the tag's owner has a position calculator and the
 * tag asks for automatic positioning, the anchor is moved by the shift between the child's own
 * bounding box and the box the calculator returns.
 */
using System;
using System.Collections.Generic;
using translator;
using translator.processors.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
	public class ObjectTagProcessor<E> : TextProcessor<E> where E : translator.Environment
    {
		/// <summary>
		/// The tag element itself, kept here because this.Element is switched to each child in turn
		/// during Process.
		/// </summary>
		private ParsedElement objectTag;

		protected override void Cleanup()
		{
			base.Cleanup();
		}
		protected override void Process()
		{
            List<IShapeBuilderConfiguration> shapeGeneratorConfigs = new List<IShapeBuilderConfiguration>();

            objectTag = this.Element;

            translator.cdxml.CDXMLEnvironment env = ((translator.cdxml.CDXMLEnvironment)(object)(this.Environment));
            // Each child replaces Element and is cleaned up before base.Process, so every text
            // line is built from that child alone. After the loop, Element is left pointing at the
            // last child.
            foreach (ParsedElement parsedElement in objectTag.Elements)
            {
                this.Element = parsedElement;
                this.Cleanup();
                base.Process();
                shapeGeneratorConfigs.Add(myResultingConfiguration);
            }

            myResultingConfiguration = new CompositeShapeConfiguration("ObjectTag", shapeGeneratorConfigs);
            ((CompositeShapeConfiguration)myResultingConfiguration).ZOrder = this.ZOrder;
		}

        protected override translator.utils.Point GetPosition()
        {
            translator.utils.Point point;
            // The calculator is chosen from the tag's owner element, not the tag, so only tags
            // owned by a registered element type take the custom path.
            ObjectTagCalculatingPosition calculatingPosition = ObjectTagCalculatingPosition.GetInstance((ParsedElement)objectTag.Owner);
            if (calculatingPosition == null)
            {
                point = base.GetPosition();
            }
            else
            {
                // PositioningType is read from the tag, while BoundingBox and P are read from
                // this.Element, which is the current child while Process runs its loop.
                if (StringUtils.EqualsIgnoreCase(objectTag.GetAttribute("PositioningType"), "auto") &&
                    objectTag.HasAttribute("PositioningOffset"))
                {
                    translator.cdxml.CDXMLEnvironment env = ((translator.cdxml.CDXMLEnvironment)(object)(Environment));
                    translator.ParsedElement objectTagElement = this.Element;
                    string boundingBoxText = objectTagElement.GetAttribute("BoundingBox");
                    translator.utils.Rectangle initialRectangle = ParseBoundingBox(boundingBoxText, objectTagElement);
                    double wid = initialRectangle.Right - initialRectangle.Left;
                    translator.utils.Rectangle newObjectRectangle = calculatingPosition.GetObjectTagPosition(wid);
                    string s = objectTagElement.GetAttribute("P");
                    translator.utils.Point p0 = ParseCoords(s, objectTagElement);

                    Point newPoint1 = new translator.utils.Point(newObjectRectangle.Left, newObjectRectangle.Top);
                    Point newPoint2 = new translator.utils.Point(initialRectangle.Left, initialRectangle.Top);
                    // The anchor moves by the same amount as the box's top-left corner. If the box
                    // goes from (10, 20) to (15, 18) and P is (12, 30), the point becomes (17,
                    // 28).
                    point = p0.Add(newPoint1).Substract(newPoint2);
                }
                else
                {
                    point = base.GetPosition();
                }
            }
            return point;
        }

        
	}
}
