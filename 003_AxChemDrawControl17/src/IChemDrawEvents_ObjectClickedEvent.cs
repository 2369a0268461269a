/*
 * Carries one int, objID, to handlers of the delegate below; the constructor stores any value,
 * zero or negative included.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_ObjectClickedEvent
    {
        public int objID;

        public IChemDrawEvents_ObjectClickedEvent(int objID)
        {
            this.objID = objID;
        }
    }

    public delegate void IChemDrawEvents_ObjectClickedEventHandler(object sender, IChemDrawEvents_ObjectClickedEvent e);
}
