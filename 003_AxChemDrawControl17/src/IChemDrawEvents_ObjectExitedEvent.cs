/*
 * Matches the entered-event arguments: a writable int objID, taken unchecked from the constructor
 * and delivered through the delegate below.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_ObjectExitedEvent
    {
        public int objID;

        public IChemDrawEvents_ObjectExitedEvent(int objID)
        {
            this.objID = objID;
        }
    }

    public delegate void IChemDrawEvents_ObjectExitedEventHandler(object sender, IChemDrawEvents_ObjectExitedEvent e);
}
