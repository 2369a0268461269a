namespace translator
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines <see cref="IParsedObject"/> implementation for data structure handling.
    /// </summary>
    public abstract class ParsedObject<P> : IComparable<ParsedObject<P>>, IParsedObject where P : IParsedObject
    {
        #region Fields

        protected String myId;

        protected Environment myEnvironment;

        private int myZOrder = new int();

        private ParsedObject<P> myOwner;

        protected List<KeyValuePair<String, P>> myElements = new List<KeyValuePair<string, P>>();

        protected Dictionary<String, String> myAttributes = new Dictionary<string, string>();

        protected List<String> myAttributeKeys = new List<string>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsedObject{P}"/> class.
        /// </summary>
        protected ParsedObject()
        {
        }

        #endregion

        #region RetrieveProperties

        /// <summary>
        /// Gets the element id.
        /// </summary>
        /// <value>The id.</value>
        public String Id
        {
            get { return this.myId; }
            set { this.myId = value; }
        }

        /// <summary>
        /// Gets or sets the environment.
        /// </summary>
        /// <value>The environment.</value>
        public virtual Environment Environment
        {
            get { return this.myEnvironment; }
            set { this.myEnvironment = value; }
        }

        /// <summary>
        /// Gets or sets the Z-Order (used for graphical implementation of the element).
        /// </summary>
        /// <value>The Z Order.</value>
        public int ZOrder
        {
            get { return this.myZOrder; }
            set { this.myZOrder = value; }
        }

        /// <summary>
        /// Gets the elements ( elements count equals a degree level).
        /// </summary>
        /// <value>The elements.</value>
        public List<IParsedObject> Elements
        {
            // Each call builds a new list, so changing it never changes this object's children.
            get
            {
                List<IParsedObject> list = new List<IParsedObject>();
                foreach (KeyValuePair<String, P> kvp in this.myElements)
                {
                    list.Add(kvp.Value);
                }
                return list;
            }
        }

        /// <summary>
        /// Gets a <see cref="System.Collections.Generic.ICollection&lt;String&gt;"/> of the Parsed Object's attributes.
        /// </summary>
        public System.Collections.Generic.ICollection<String> Attributes
        {
            get
            {
                // Gives only the values, not the names; the live dictionary view shows later
                // changes.
                return this.myAttributes.Values;
            }
        }

        /// <summary>
        /// Gets or sets the owing object of this <see cref="ParsedObject{P}"/>
        /// </summary>
        public ParsedObject<P> Owner
        {
            get
            {
                return this.myOwner;
            }
            set
            {
                this.myOwner = value;
            }
        }

        #endregion

        #region Modifiers

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void AddElement(P element)
        {
            // Pairs compare by id and by element reference, so a re-added element moves to the
            // end, while a different element with the same id is kept alongside it.
            if (this.myElements.Contains(new KeyValuePair<String, P>(element.Id, element)))
                this.myElements.Remove(new KeyValuePair<String, P>(element.Id, element));
            this.myElements.Add(new KeyValuePair<String, P>(element.Id, element));
        }

        /// <summary>
        /// Adds all elements.
        /// </summary>
        /// <param name="elementsToAdd">The elements to add.</param>
        public void AddAllElements(List<P> elementsToAdd)
        {
            foreach (P element in elementsToAdd)
            {
                this.AddElement(element);
            }
        }

        /// <summary>
        /// Inserts the element to the first position of the list.
        /// </summary>
        /// <param name="element">The element.</param>
        public void InsertElement(P element)
        {
            // Every current child is gathered first, because AddElement would otherwise put the
            // new element at the end.
            List<P> copy = new List<P>();
            foreach (KeyValuePair<String, P> kvp in this.myElements)
            {
                copy.Add(kvp.Value);
            }
            // The list is replaced, not cleared, so a list taken before this call still holds the
            // old order.
            this.myElements = new List<KeyValuePair<String, P>>();
            this.AddElement(element);
            this.AddAllElements(copy);
        }

        /// <summary>
        /// Removes the element.
        /// </summary> 
        /// <param name="element">The element.</param>
        public void RemoveElement(P element)
        {
            this.myElements.Remove(new KeyValuePair<String, P>(element.Id, element));

        }

        /// <summary>
        /// Removes all elements.
        /// </summary>
        /// <param name="elementsToRemove">The elements to remove.</param>
        public void RemoveAllElements(List<P> elementsToRemove)
        {
            foreach (P element in elementsToRemove)
            {
                this.RemoveElement(element);
            }
        }

        /// <summary>
        /// Adds the name=value attribute. If attribute exists, its value is replaced.
        /// </summary>
        /// <param name="name"> - the attribute name</param>
        /// <param name="value"> - the attribute value</param>
        public void AddAttribute(String name, String value)
        {
            // The key list records first insertion order; replacing a value keeps the key where it
            // was.
            if (!this.myAttributes.ContainsKey(name))
                this.myAttributeKeys.Add(name);
            else
                this.myAttributes.Remove(name);
            // This check runs after a replaced value has been removed, so a null value deletes the
            // old value while its key stays in the key list.
            if (value == null) throw new ArgumentNullException("Value can't be null. ");
            this.myAttributes.Add(name, value);
        }
        #endregion

        #region Queries

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <param name="name">the name of the attribute</param>
        /// <returns>the attribute value (string.empty if the attribute does not exist)</returns>
        public string GetAttribute(string name)
        {
            // A missing attribute gives an empty string, so this cannot tell a missing attribute
            // from an empty one; use HasAttribute for that.
            String value = "";
            if (this.myAttributes.ContainsKey(name))
                value = this.myAttributes[name];
            return value;
        }

        /// <summary>
        /// Determines whether the element contains the attribute.
        /// </summary>
        /// <param name="name">the name of the attribute</param>
        /// <returns>
        /// 	<c>true</c> if the element contains the attribute; otherwise, <c>false</c>.
        /// </returns>
        public bool HasAttribute(string name)
        {
            return this.myAttributeKeys.Contains(name);
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="o">The element to compare.</param>
        /// <returns>
        /// Z order determines this comparison.
        /// </returns>
        public int CompareTo(ParsedObject<P> o)
        {
            // Z-orders are compared directly, without subtraction; equal z-orders compare as equal.
            return this.myZOrder.CompareTo(o.myZOrder);
        }

        #endregion

    }
}
