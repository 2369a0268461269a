/*
 * Builds a composite shape by asking the factory for a builder for each child configuration and
 * adding each built child in order, so nested composites recurse through the factory.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
	/// <summary>
	/// Builds a composite shape from the configurations of its parts.
	/// </summary>
	public class CompositeShapeBuilder : ShapeBuilder
	{
	    public CompositeShapeBuilder(IShapeBuilderConfiguration configuration)
			:
				base(configuration)
		{
		}
	    public override Shape Build()
	    {
		    CompositeShape toReturn = new CompositeShape();

		    toReturn.ZOrder = ((CompositeShapeConfiguration)Configuration).ZOrder;

	        foreach (IShapeBuilderConfiguration configuration in ((CompositeShapeConfiguration)Configuration).Configurations)
	        {
		        // GetBuilder returns null when the type can't be created, and calling Build on
		        // that null throws NullReferenceException.
		        ShapeBuilder builder = ShapeBuilderFactory.Instance.GetBuilder(configuration);
		        toReturn.AddShape(builder.Build());
	        }
            
             toReturn.Id = ((CompositeShapeConfiguration)Configuration).Id;

	        return toReturn;
	    }
	}
}
