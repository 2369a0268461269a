/*
 * Creates the builder for a shape configuration by reflection, through one shared instance set up
 * in the static constructor. GetBuilder turns the configuration's builder id into a type name and
 * constructs that type with the configuration as its only argument. Composite and spline builders
 * call back into it for each part, so nested configurations are built recursively. On any failure
 * it writes the stack trace to standard error and returns null.
 */
using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.graphics.shapes
{
    public sealed class ShapeBuilderFactory
    {
        private Dictionary<string, string> myBuilders = new Dictionary<string, string>();

        private static ShapeBuilderFactory theInstance;

        /// <summary>
        /// Runs once, before the type is first used; registering the same id twice would make
        /// Dictionary.Add throw here, which surfaces as a TypeInitializationException.
        /// </summary>
        static ShapeBuilderFactory()
        {
            theInstance = new ShapeBuilderFactory();

            theInstance.AddBuilder("translator.graphics.shapes.builders.CircleBuilder",                     typeof(CircleBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.EllipseBuilder",                    typeof(EllipseBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.SegmentBuilder",                    typeof(SegmentBuilder));            
            theInstance.AddBuilder("translator.graphics.shapes.builders.ArcBuilder",                        typeof(ArcBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.QuadraticCurveBuilder",             typeof(QuadraticCurveBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.CubicCurveBuilder",                 typeof(CubicCurveBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.CompositeShape",                    typeof(CompositeShapeBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.SplineBuilder",                     typeof(SplineBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.RectangleBuilder",                  typeof(RectangleBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.TextBuilder",                       typeof(TextBuilder));
            theInstance.AddBuilder("translator.graphics.shapes.builders.ImageBuilder",                      typeof(ImageBuilder));
        }

        private ShapeBuilderFactory()
        {
        }

        public ShapeBuilder GetBuilder(IShapeBuilderConfiguration configuration)
        {
            ShapeBuilder toReturn = null;
            try
            {
                Object[] args = new object[] { configuration };
                string toDynamicCreate = "";
                // An id that already names a builder is used as is, and any other id gets the
                // suffix, so "translator.graphics.shapes.builders.Ellipse" becomes
                // "translator.graphics.shapes.builders.EllipseBuilder"; the check is
                // case-sensitive.
                if (configuration.BuilderId.Contains("Builder"))
                {
                	toDynamicCreate = configuration.BuilderId;
               	}
               	else
               	{
                	toDynamicCreate = String.Format("{0}{1}",configuration.BuilderId, "Builder");
               	}
                
                // Type.GetType with a name that lacks an assembly looks only in the calling
                // assembly and the core library, and the created type needs a public constructor
                // that takes one configuration.
                toReturn = (ShapeBuilder)Activator.CreateInstance(Type.GetType(toDynamicCreate), args);

            }
            catch(Exception e)
            {
                ExceptionUtils.WriteStackTrace(e, Console.Error);
            }
            return toReturn;
        }

		public void AddBuilder(string id, Type builder)
        {
            myBuilders.Add(id, myBuilders.ToString());
        }

        public static ShapeBuilderFactory Instance
        {
            get { return theInstance; }
        }

    }
}
