namespace translator
{
    using System;
    using System.Collections.Generic;

    public class ParsedElement : ParsedObject<ParsedElement>
    {
        private String myName;

        private String myValue;

        public ParsedElement()
        {

        }

        /// <summary>
        /// Gets a list of elements which name equal to input value.
        /// </summary>
        /// <param name="name">name of element</param>
        /// <returns>elements values</returns>
        public List<ParsedElement> GetElements(String name)
        {
            List<ParsedElement> values = new List<ParsedElement>();
            // Children are searched in insertion order, so the result keeps the order the children
            // were added in.
            foreach (KeyValuePair<String, ParsedElement> element in this.myElements)
            {
                // The match is exact and case-sensitive; a null name matches children with no
                // name.
                if (element.Value.Name == name)
                    values.Add(element.Value);
            }
            return values;
        }

        /// <summary>
        /// Gets a deep copy of "this" ParsedElement as a new element.
        /// </summary>
        /// <returns>a copy of "this" element.</returns>
        public ParsedElement Copy()
        {
            ParsedElement parsedElementCopy = new ParsedElement();
            parsedElementCopy.myId = this.myId;
            parsedElementCopy.myName = this.myName;
            parsedElementCopy.myValue = this.myValue;
            // The owner, environment and z-order are not copied; the copy starts with default
            // values for them.
            if (this.myElements.Count > 0)
            {
                foreach (KeyValuePair<String, ParsedElement> parsedElement in this.myElements)
                {
                    // Each child is copied recursively, so the copy shares no child objects with
                    // the original.
                    parsedElementCopy.AddElement(parsedElement.Value.Copy());
                }
            }
            foreach (KeyValuePair<String, String> attribute in this.myAttributes)
            {
                parsedElementCopy.myAttributes.Add(attribute.Key, attribute.Value);
            }
            // Attribute keys are copied in their own order so that insertion order stays the same
            // in the copy.
            foreach (string attribute in this.myAttributeKeys)
            {
                parsedElementCopy.myAttributeKeys.Add(attribute);
            }
            return parsedElementCopy;
        }

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        /// <value>The element's name.</value>
        public virtual String Name
        {
            get { return this.myName; }
            set { this.myName = value; }
        }

        /// <summary>
        /// Gets or sets the element's value.
        /// </summary>
        /// <value>The element's value.</value>
        public String Value
        {
            get { return this.myValue; }
            set { this.myValue = value; }
        }

        /// <summary>
        /// Gets or sets the environment used.
        /// </summary>
        /// <value>The environment.</value>
        public override Environment Environment
        {
            get { return this.myEnvironment; }
            set { this.myEnvironment = value; }
        }
    }
}
