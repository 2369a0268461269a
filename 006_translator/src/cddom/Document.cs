using System.Collections.Generic;

using translator.cddom.properties;

namespace translator.cddom
{
    /// <summary>
    /// The translated document: its pages in output order and its properties.
    /// </summary>
    public class Document
    {
        private List<Page> myPages = new List<Page>();

        private DocumentProperties myProperties = new DocumentProperties();

        public Document()
        {
        }

        /// <summary>
        /// Pages are kept in the order they are added.
        /// </summary>
        public void AddPage(Page page)
        {
            myPages.Add(page);
        }

        public List<Page> Pages
        {
            get { return myPages; }
        }

        public DocumentProperties Properties
        {
            get { return myProperties; }
            set { myProperties = value; }
        }
    }
}
