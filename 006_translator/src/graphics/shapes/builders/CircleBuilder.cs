/*
 * Builds a Circle from a CircleConfiguration, copying center, radius, fill, colors, stroke, dash,
 * shading, gradient, id and z-order.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
	public class CircleBuilder : ShapeBuilder
	{
		public CircleBuilder(IShapeBuilderConfiguration configuration)
			:
				base(configuration)
		{
		}

	    public override Shape Build()
	    {
	        Circle toReturn = new Circle();
	        // Z-order is read through the BuilderConfiguration base type and everything else
	        // through CircleConfiguration; either cast throws InvalidCastException on a
	        // configuration of another type.
	        toReturn.ZOrder = ((BuilderConfiguration)Configuration).ZOrder;
		    CircleConfiguration conf = (CircleConfiguration) Configuration;

		    toReturn.Id = conf.Id;
		    toReturn.Center = conf.Center;
			toReturn.Radius = conf.Radius;
			toReturn.IsFill = conf.IsFill;
			toReturn.FillColor = conf.FillColor;
			toReturn.Color = conf.Color;
			toReturn.StrokeStyle = conf.StrokeStyle;
			toReturn.StrokeWidth = conf.StrokeWidth;
			toReturn.IsDashed = conf.IsDashed;
            toReturn.ShapeGradient = conf.ConfigurationGradient;
		    toReturn.DashLength = conf.DashLength;
		    toReturn.IsShaded = conf.IsShaded;

            return toReturn;
	    }
	}
}
