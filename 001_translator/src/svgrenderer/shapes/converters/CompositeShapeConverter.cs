/*
 * Converts a composite shape into an SVG group carrying its id. Each child is converted through
 * the factory and appended in child order, and nested composites recurse through the same path.
 */
using System;
using System.Xml;
using translator.graphics.shapes;

namespace svgrenderer.shapes.converters {
	public class CompositeShapeConverter<T> : IShapeConverter<T> where T : Shape {
		private T shape;
		private XmlDocument parentDocument;

		T IShapeConverter<T>.Shape {
			set { this.shape = value; }
		}

		XmlDocument IShapeConverter<T>.Document {
			set { this.parentDocument = value; }
		}

		public CompositeShapeConverter( ) {}

		XmlElement IShapeConverter<T>.Convert() {
			// The composite is held in a local before the loop, so a nested composite resetting
			// this shared converter's shape does not disturb the iteration.
			CompositeShape compositeShape = ( CompositeShape )(object)shape;
			XmlElement element = this.parentDocument.CreateElement("g",this.parentDocument.NamespaceURI);
			element.SetAttribute("id",compositeShape.Id);
			foreach ( Shape subShape in compositeShape.Shapes ) {
				IShapeConverter<Shape> shapeConv = ConverterFactory.Instance.GetConverter(subShape);
                shapeConv.Document = this.parentDocument;
                XmlElement el = shapeConv.Convert();
				element.AppendChild(el);
			}
			return element;
		}
	}
}
