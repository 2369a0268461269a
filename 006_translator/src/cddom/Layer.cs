using System.Collections.Generic;

namespace translator.cddom
{
    /// <summary>
    /// A layer of a page. Its contents are kept in the order they are drawn.
    /// </summary>
    public class Layer
    {
        private List<ILayerContent> myContents = new List<ILayerContent>();

        public Layer()
        {
        }

        /// <summary>
        /// Inserts the content so that the contents stay in ascending Z-Order, the order
        /// Shape.CompareTo gives. A content goes after those with the same Z-Order, so equal
        /// Z-Orders keep the order in which they were added.
        /// </summary>
        public void AddContent(ILayerContent content)
        {
            int index = myContents.Count;
            while (index > 0 && myContents[index - 1].ZOrder > content.ZOrder)
            {
                index--;
            }
            myContents.Insert(index, content);
        }

        /// <summary>
        /// Gets the contents in drawing order.
        /// </summary>
        public List<ILayerContent> Contents
        {
            get { return myContents; }
        }
    }
}
