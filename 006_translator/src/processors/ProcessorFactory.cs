using System;
using System.Collections.Generic;

namespace translator.processors
{
    /// <summary>
    /// ProcessorFactory is an abstract class that describes the structure and
    /// behavior of all processor factory implementations in the system. Each
    /// implementation of a processor factory handles the specifics of creating
    /// Processor objects.  Refer to the Translator_SE DD for more details.
    /// </summary>
    public abstract class ProcessorFactory
    {
        /// <summary>
        /// Holds one processor instance per element name. That instance is shared and reused for
        /// every element with the name.
        /// </summary>
        private Dictionary<string, Processor<Environment> > myProcessors = new Dictionary<string, Processor<Environment> >();
        #region Methods

        /// <summary>
        /// Throws KeyNotFoundException if no processor is registered for the element's name. It
        /// also sets the element on the shared processor, which changes its state.
        /// </summary>
        public virtual Processor<Environment> GetProcessor(ParsedElement element)
        {
            Processor<Environment> processor = myProcessors[element.Name];
            processor.Element = element;

            return processor;
        }

        public virtual void AddProcessor(string parsedElementName, Processor<Environment> newProcessor)
        {
            // The Count check makes no difference to the result: a duplicate name always throws,
            // and a new name is always added.
            if (myProcessors.Count > 0)
            {
                // If the factory already contains this processor exception
                if (myProcessors.ContainsKey(parsedElementName))
                {
                    throw new ProcessorException("A processor already exists for this parsed element");
                }
                else
                {
                    myProcessors.Add(parsedElementName, newProcessor);
                }
            }
            else
            {
                myProcessors.Add(parsedElementName, newProcessor);
            }
        }
        #endregion
    }
}
