namespace translator.processors
{
    /// <summary>
    /// The ProcessorException is thrown on any errors that happen while Processors are
    /// in use.
    /// Refer to the Translator_SE DD for more details.
    /// </summary>
    public class ProcessorException : TranslatorException
    {
        /// <summary>
        /// Constructs a ProcessorException with no message indicating the
        /// exception that occurred.
        /// </summary>
        public ProcessorException()
            : base()
        {
        }

        /// <summary>
        /// Constructs a ProcessorException with a message indicating the
        /// exception that occurred.
        /// </summary>
        public ProcessorException(string message)
            : base(message)
        {
        }
    }
}
