namespace translator
{
    /// <summary>
    /// An object of the parsed structure: an element or a page, identified by its id and drawn
    /// in the order of its Z-Order.
    /// </summary>
    public interface IParsedObject
    {
        string Id { get; }

        int ZOrder { get; set; }

        void AddAttribute(string name, string value);
    }
}
