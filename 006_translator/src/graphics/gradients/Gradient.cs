namespace translator.graphics.gradients
{
    /// <summary>
    /// Base of the colour gradients a shape can be filled with. The id tells the gradients of
    /// different shapes apart in the output.
    /// </summary>
    public abstract class Gradient
    {
        private string myId;

        protected Gradient(string id)
        {
            myId = id;
        }

        public string Id
        {
            get { return myId; }
        }
    }
}
