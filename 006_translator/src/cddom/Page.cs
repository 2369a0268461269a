using System.Collections.Generic;

using translator.cddom.properties;

namespace translator.cddom
{
    /// <summary>
    /// A page of the translated document: its layers and its area. A page can itself be the
    /// content of another page's layer.
    /// </summary>
    public class Page : ILayerContent
    {
        private string myId;

        private int myZOrder;

        private BoundingBox myBoundingBox;

        private List<Layer> myLayers = new List<Layer>();

        public Page(string id)
        {
            myId = id;
        }

        /// <summary>
        /// Layers are kept in the order they are added.
        /// </summary>
        public void AddLayer(Layer layer)
        {
            myLayers.Add(layer);
        }

        public string Id
        {
            get { return myId; }
        }

        public int ZOrder
        {
            get { return myZOrder; }
            set { myZOrder = value; }
        }

        public BoundingBox BoundingBox
        {
            get { return myBoundingBox; }
            set { myBoundingBox = value; }
        }

        public List<Layer> Layers
        {
            get { return myLayers; }
        }
    }
}
