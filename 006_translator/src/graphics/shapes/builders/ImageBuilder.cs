/*
 * Builds an EmbeddedObject from an ImageConfiguration, copying the image name and content,
 * placement, size, rotation settings and z-order.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class ImageBuilder : ShapeBuilder
    {
        public ImageBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            // Any other configuration type throws InvalidCastException here.
            ImageConfiguration config = (ImageConfiguration)Configuration;
            
            EmbeddedObject embeddedImage = new EmbeddedObject();

            embeddedImage.ZOrder = config.ZOrder;

            embeddedImage.ImageName = config.ImageName;
            embeddedImage.ImageBytes = config.ImageBytes;
            // Corner, width and height alone make the object's bounding box; the rotation values
            // are stored but don't change it.
            embeddedImage.CornerPoint = config.CornerPoint;
            embeddedImage.Width = config.Width;
            embeddedImage.Height = config.Height;
            embeddedImage.IsRotate = config.IsRotate;
            embeddedImage.RotationAngle = config.RotationAngle;
            embeddedImage.RotationCenter = config.RotationCenter;

            return embeddedImage;
        }
    }
}
