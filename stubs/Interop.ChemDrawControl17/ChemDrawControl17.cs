// Stand-in for the drawing control's type-library interop assembly Interop.ChemDrawControl17,
// which can't be had here. It holds only the two types the event classes of 003 name.
namespace ChemDrawControl17
{
    /// <summary>The control's selection object, carried by the selection and highlight events.</summary>
    public interface selection
    {
    }

    /// <summary>The control's tool kinds, carried by the tool-changed event.</summary>
    public enum CDToolType
    {
    }
}
