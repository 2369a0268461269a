using System.Collections.Generic;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// A group of configurations built into one composite shape. Setting the colour, the fill
    /// or the stroke width of the group sets it on every configuration it holds at that time.
    /// </summary>
    public class CompositeShapeConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private List<IShapeBuilderConfiguration> myConfigurations;

        public CompositeShapeConfiguration(string id, ICollection<IShapeBuilderConfiguration> configurations)
            : base(COMPOSITE_SHAPE_BUILDER_ID)
        {
            Id = id;
            myConfigurations = new List<IShapeBuilderConfiguration>(configurations);
        }

        /// <summary>
        /// Configurations are built in the order they are added.
        /// </summary>
        public void AddConfiguration(IShapeBuilderConfiguration configuration)
        {
            myConfigurations.Add(configuration);
        }

        public List<IShapeBuilderConfiguration> Configurations
        {
            get { return myConfigurations; }
        }

        public override Color Color
        {
            get { return myColor; }
            set
            {
                myColor = value;
                foreach (IShapeBuilderConfiguration configuration in myConfigurations)
                {
                    configuration.Color = value;
                }
            }
        }

        public override bool IsFill
        {
            get { return myIsFill; }
            set
            {
                myIsFill = value;
                foreach (IShapeBuilderConfiguration configuration in myConfigurations)
                {
                    configuration.IsFill = value;
                }
            }
        }

        public override double StrokeWidth
        {
            get { return base.StrokeWidth; }
            set
            {
                base.StrokeWidth = value;
                foreach (IShapeBuilderConfiguration configuration in myConfigurations)
                {
                    configuration.StrokeWidth = value;
                }
            }
        }
    }
}
