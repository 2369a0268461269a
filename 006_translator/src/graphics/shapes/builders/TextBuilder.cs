/*
 * Builds a CompositeText holding one Text for each configured line, after copying the id,
 * justification, rotation, line height, z-order, display flag and bounding box from the composite
 * configuration. Each line's parts are added in order with the font and color that the line stores
 * under the same index.
 */
using System;

using translator.cddom.properties;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.graphics.shapes.builders
{
    public class TextBuilder : ShapeBuilder
    {
         public TextBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }
         public override Shape Build()
         {
            CompositeText toReturn = new CompositeText();
             
             CompositeTextConfiguration conf = (CompositeTextConfiguration) Configuration;

             toReturn.Id = conf.Id;
             toReturn.Justification = conf.Justification;
             toReturn.RotationAngle = conf.RotationAngle;
             toReturn.LineHeight = conf.LineHeight;
             toReturn.ZOrder = conf.ZOrder;
             toReturn.IsDisplay = conf.IsDisplay;

             toReturn.SetBoundingBox(conf.BoundingBox);

             foreach (TextConfiguration line in conf.Lines)
             {
                 Text text = new Text();
                 text.SetPoint(new Point(line.X, line.Y));
                 text.WordSpacing = line.WordSpacing;
                 
                 int partCounter = 0;
                 foreach (string part in line.Parts)
                 {
                     // Ids count from "0" on each line, matching the keys Text.AddPart assigns, so
                     // the third part of a line reads the font and color stored under "2".
                     string partId = Convert.ToString(partCounter++);
                     text.AddPart(part, line.GetFont(partId), line.GetColor(partId));

                 }

               toReturn.AddShape(text);
           }
             
             return toReturn;
         }
        
    }
}
