/*
 * Hands handlers of the delegate below the selection passed to the constructor, stored as given
 * without any null check.
 */
namespace AxChemDrawControl17
{
    using ChemDrawControl17;

    public class IChemDrawEvents_HighlightChangedEvent
    {
        public selection selection;

        public IChemDrawEvents_HighlightChangedEvent(selection selection)
        {
            this.selection = selection;
        }
    }

    public delegate void IChemDrawEvents_HighlightChangedEventHandler(object sender, IChemDrawEvents_HighlightChangedEvent e);
}
