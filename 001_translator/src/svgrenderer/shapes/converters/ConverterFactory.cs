/*
 * Maps each supported shape type to one shared converter instance and hands that instance out with
 * the shape to convert already set, so every caller asking for a given type reuses the same
 * object.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes;

namespace svgrenderer.shapes.converters {
    // The Flyweight design pattern which makes a lot of 
	// shape converter instances reusable. 
	public sealed class ConverterFactory {
		private static ConverterFactory instance;
		
				/// <summary>
				/// Registration is keyed by each type's full name, with CompositeText rendered by
				/// TextConverter and EmbeddedObject by ImageConverter.
				/// </summary>
				static ConverterFactory() {
			instance = new ConverterFactory();
            instance.AddConverter(typeof(CompositeShape).FullName, new CompositeShapeConverter<Shape>());
            instance.AddConverter(typeof(Segment).FullName, new SegmentConverter<Shape>());
            instance.AddConverter(typeof(Spline).FullName , new SplineConverter<Shape>());
            instance.AddConverter(typeof(translator.graphics.shapes.CompositeText).FullName , new TextConverter<Shape>());
			instance.AddConverter(typeof(Rectangle).FullName, new RectangleConverter<Shape>());
			instance.AddConverter(typeof(Circle).FullName , new CircleConverter<Shape>());
            instance.AddConverter(typeof(Ellipse).FullName, new EllipseConverter<Shape>());
            instance.AddConverter(typeof(EmbeddedObject).FullName , new ImageConverter<Shape>());            
		}

		public static ConverterFactory Instance {
			get { return instance; }
		}

		private ConverterFactory() {}

		private Dictionary<String,IShapeConverter<Shape>> converters = 
            new Dictionary<String,IShapeConverter<Shape>>();

        // Get the converter instance for shape
        public IShapeConverter<Shape> GetConverter(Shape shapeToConvert)
        {
			// Lookup uses the runtime type's full name, so a subclass of a registered type is not
			// matched, and an unregistered type throws KeyNotFoundException.
			IShapeConverter<Shape> shapeConverter = this.converters[shapeToConvert.GetType().FullName];
            // Because the instance is shared, its Shape holds only until the next request for the
            // same type, so Convert should follow at once.
            shapeConverter.Shape = shapeToConvert;
			return shapeConverter;
		}

		public void AddConverter( String shapeName, IShapeConverter<Shape> converter) {
			// Dictionary.Add throws ArgumentException when the name is already registered.
			this.converters.Add( shapeName, converter);
		}
	}
}
