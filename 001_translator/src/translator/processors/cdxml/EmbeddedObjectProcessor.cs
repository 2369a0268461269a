/*
 * Turns an embedded image element into an ImageConfiguration holding its name, base64 bytes,
 * corner, size and rotation. Process handles an element with a BoundingBox: it parses the box
 * through SetAttributes, derives the angle and centre, and builds the configuration. The protected
 * overload does the same for a caller that supplies the angle, centre and a base z-order. State is
 * kept in instance fields between these steps, and Cleanup clears most of it.
 */
namespace translator.processors.cdxml
{
    using System;
    using System.Collections.Generic;
    using translator;
    using translator.graphics.shapes.builders.configurations;
    using utils;

    public class EmbeddedObjectProcessor<E> : GraphicProcessor<E> where E : translator.Environment
    {
        private ParsedElement imageElement;
        private string imageName;
        private string imageBytes;
        private string imageBoundingBox;
        private double imageAngle;
        internal double imageWidth;
        internal double imageHeight;
        private translator.utils.Point imageCenterPoint;
        private List<translator.utils.Point> boundingBoxPoints;

        public EmbeddedObjectProcessor() { }

        protected override void Process()
        {
            imageElement = Element;
            if (imageElement.HasAttribute("BoundingBox"))
            {
                this.imageBoundingBox = imageElement.GetAttribute("BoundingBox");
                SetAttributes();
                // Both points passed here share points[0].Y, so the angle is that of the box's
                // horizontal edge.
                this.imageAngle = GeometricOperations.Angle(this.boundingBoxPoints[0].X, this.boundingBoxPoints[0].Y, this.boundingBoxPoints[1].X, this.boundingBoxPoints[0].Y);
                // The rotation centre is reached from the corner by moving half the height
                // perpendicular to that edge, then half the width along it.
                this.imageCenterPoint = GeometricOperations.Offset(this.boundingBoxPoints[0], this.imageAngle + (Math.PI / 2), this.imageHeight / 2);
                this.imageCenterPoint = GeometricOperations.Offset(this.imageCenterPoint, this.imageAngle, this.imageWidth / 2);
                ResultingConfiguration = GetImageConfiguration(imageElement);
            }
        }

        /// <summary>
        /// The element's own ZOrder is added to baseZOrder. The supplied angle and centre are used
        /// as given rather than derived from the box.
        /// </summary>
        protected virtual ImageConfiguration GetImageConfiguration(ParsedElement parsedEmbeddedObject, double angle, translator.utils.Point imageCenter, int baseZOrder)
        {
            this.zOrder = parsedEmbeddedObject.ZOrder;
            this.zOrder = this.zOrder + baseZOrder;
            this.imageElement = parsedEmbeddedObject;
            this.imageBoundingBox = imageElement.GetAttribute("BoundingBox");
            this.imageCenterPoint = imageCenter;
            this.imageAngle = angle;
            this.SetAttributes();
            return this.GetImageConfiguration(parsedEmbeddedObject);
        }

        private void SetAttributes()
        {
            this.imageName = this.imageElement.GetAttribute("ImageName");
            this.imageBytes = this.imageElement.GetAttribute("ImageBytes");
            this.boundingBoxPoints = CDXMLProcessor<E>.ParsePoints(this.imageBoundingBox, this.imageElement);
            // Width is the X distance and height the Y distance between the two box points.
            this.imageWidth = GeometricOperations.Distance(this.boundingBoxPoints[0].X, this.boundingBoxPoints[0].Y, this.boundingBoxPoints[1].X, this.boundingBoxPoints[0].Y);
            this.imageHeight = GeometricOperations.Distance(this.boundingBoxPoints[0].X, this.boundingBoxPoints[0].Y, this.boundingBoxPoints[0].X, this.boundingBoxPoints[1].Y);
        }

        private ImageConfiguration GetImageConfiguration(ParsedElement parsedEmbeddedObject)
        {
            ImageConfiguration config = new ImageConfiguration();
            config.ImageName = this.imageName;
            config.ImageBytes = this.GetImageBytesCconvertedToBase64();
            config.CornerPoint = this.boundingBoxPoints[0];
            config.Height = this.imageHeight;
            config.Width = this.imageWidth;
            config.ZOrder = this.zOrder;
            config.IsRotate = true;
            config.RotationAngle = GeometricOperations.RadiansToDegrees(this.imageAngle);
            config.RotationCenter = this.imageCenterPoint;
            return config;
        }

        /// <summary>
        /// Names not ending in ".emz" hold hex text: each two characters become one byte, so "4A0F"
        /// gives 0x4A and 0x0F. An odd length makes the last Substring throw. For ".emz", each
        /// character becomes one byte directly, and a code above 255 throws. Either byte array is
        /// then base64 encoded.
        /// </summary>
        private string GetImageBytesCconvertedToBase64()
        {
            string returnString;
            int lenth = this.imageBytes.Length;
            byte[] bytes = null;
            if (!this.imageName.EndsWith(".emz"))
            {
                bytes = new byte[lenth / 2];
                for (int i = 0; i < lenth; i += 2)
                {
                    bytes[i / 2] = Convert.ToByte(this.imageBytes.Substring(i, 2), 16);
                }
            }
            else
            {
                bytes = new byte[lenth];
                int i = 0;
                foreach (char character in this.imageBytes.ToCharArray())
                {
                    bytes[i] = Convert.ToByte(character);
                    i++;
                }
            }
            returnString = Convert.ToBase64String(bytes);
            return returnString;
        }

        protected override void Cleanup()
        {
            this.imageBoundingBox = null;
            this.imageAngle = 0.0;
            this.imageWidth = 0.0;
            this.imageHeight = 0.0;
            this.imageCenterPoint = null;
            this.imageElement = null;
            base.Cleanup();
        }
    }
}
