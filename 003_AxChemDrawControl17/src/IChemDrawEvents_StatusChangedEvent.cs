/*
 * Delivers a status string to handlers of the delegate below; null or empty values are stored
 * unchanged, since the constructor never checks.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_StatusChangedEvent
    {
        public string status;

        public IChemDrawEvents_StatusChangedEvent(string status)
        {
            this.status = status;
        }
    }

    public delegate void IChemDrawEvents_StatusChangedEventHandler(object sender, IChemDrawEvents_StatusChangedEvent e);
}
