using System;

using translator.graphics.shapes.builders.configurations;

namespace translator.processors
{
    /// <summary>
    /// Processor is an abstract class that describes the structure and behavior
    /// of all processors in the system that are responsible for examining the
    /// element that is assigned to them and configurating a resulting configuration
    /// up to their specification.
    /// Refer to the Translator_SE DD for details.
    /// </summary>
    public abstract class Processor<E> where E : Environment
    {
        /// <summary>
        /// Subclasses fill this in during the processing steps. GetResultingConfiguration clears it
        /// after handing it back.
        /// </summary>
        protected IShapeBuilderConfiguration myResultingConfiguration;
        protected E myEnvironment;

        #region Methods

        protected virtual void Configure()
        {
        }

        protected virtual void Validate()
        {
        }

        protected virtual void Process()
        {
        }

        protected virtual void Cleanup()
        {
        }

        /// <summary>
        /// Runs Configure, Validate, Process and Cleanup in that order. The result is taken out
        /// before Cleanup runs, and afterwards both the result and the environment are cleared.
        /// Element must be set again before each call, because Environment is null after a run.
        /// </summary>
        public IShapeBuilderConfiguration GetResultingConfiguration()
        {
            Configure();
            Validate();
            Process();

            IShapeBuilderConfiguration result = myResultingConfiguration;

            myResultingConfiguration = null;

            Cleanup();

            myEnvironment = null;

            return result;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the element, that is being queried by this processor.
        /// </summary>
        public ParsedElement Element
        {
            get
            {
                return myElement;
            }
            set
            {
                myElement = value;

                // The element's environment must be of type E, or this cast throws
                // InvalidCastException.
                myEnvironment = (E)myElement.Environment;
            }
        }
        ParsedElement myElement;

        public IShapeBuilderConfiguration ResultingConfiguration
        {
            get
            {
                return myResultingConfiguration;
            }
            set
            {
                myResultingConfiguration = value;
            }
        }
        /// <summary>
        /// Gets the environment.
        /// </summary>
        public E Environment
        {
            get
            {
                return myEnvironment;
            }
        }
        #endregion
    }
}
