/*
 * Holds the selection handed to the constructor for handlers of the delegate below; the reference
 * is stored as given, so null passes through.
 */
namespace AxChemDrawControl17
{
    using ChemDrawControl17;

    public class IChemDrawEvents_SelectionChangedEvent
    {
        public selection selection;

        public IChemDrawEvents_SelectionChangedEvent(selection selection)
        {
            this.selection = selection;
        }
    }

    public delegate void IChemDrawEvents_SelectionChangedEventHandler(object sender, IChemDrawEvents_SelectionChangedEvent e);
}
