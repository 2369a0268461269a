/*
 * Keeps a flat registry of parsed objects keyed by Id, plus a list recording the order in which
 * ids were first added. AddElement stores an object, GetElement looks one up by id and throws
 * TranslatorException when it is absent, and GetElements returns a new list of all stored objects.
 */
namespace translator
{
    using System;
    using System.Collections.Generic;

    public class ParsedStructure
    {
        private Dictionary<String, IParsedObject> myElements = new Dictionary<String, IParsedObject>();

        private List<String> myKeys = new List<String>();
        /// <summary>
        /// Constructs the structure.
        /// </summary>
        public ParsedStructure()
        {

        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void AddElement(IParsedObject element)
        {
            // Ids must be unique: adding a second object with an existing Id makes Dictionary.Add
            // throw ArgumentException.
            if (!this.myElements.ContainsKey(element.Id))
                this.myKeys.Add(element.Id);
            this.myElements.Add(element.Id, element);
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>element</returns>
        public IParsedObject GetElement(String id)
        {
            IParsedObject parsedObject;
            // TryGetValue leaves parsedObject null for a missing id, and the null check turns that
            // into a TranslatorException.
            this.myElements.TryGetValue(id, out parsedObject);
            if (parsedObject == null)
                throw new TranslatorException("Element not found: \"" + id + "\"");
            return parsedObject;
        }

        /// <summary>
        /// Gets the elements.
        /// </summary>
        /// <returns>elements</returns>
        public List<IParsedObject> GetElements()
        {
            List<IParsedObject> parsedObjects = new List<IParsedObject>();         
            foreach (IParsedObject parsedObject in this.myElements.Values)
            {
                parsedObjects.Add(parsedObject);
            }          
            return parsedObjects;
        }
    }
}
