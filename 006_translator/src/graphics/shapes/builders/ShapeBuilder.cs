/*
 * Base for every builder the factory creates: it keeps the configuration passed to its
 * constructor, and each subclass's Build casts it to the configuration type it expects. The
 * factory constructs subclasses by reflection, so each one needs a public constructor taking a
 * single configuration.
 */
using translator.cddom.properties;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.graphics.shapes.builders
{
	/// <summary>
	/// A description of a ShapeBuilder.
	///
	/// Instance variables:
	/// myConfiguration		A <code>IShapeBuilderConfiguration</code> object.
	/// </summary>
	public abstract class ShapeBuilder
	{
		protected IShapeBuilderConfiguration myConfiguration;

        public ShapeBuilder(IShapeBuilderConfiguration configuration)
		{
			myConfiguration = configuration;
		}

		public IShapeBuilderConfiguration Configuration
		{
			get { return myConfiguration; }
			set { myConfiguration = value; }
		}

        public abstract Shape Build();
    }
}
