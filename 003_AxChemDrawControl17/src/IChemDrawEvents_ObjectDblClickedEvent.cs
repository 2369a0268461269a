/*
 * Same layout as the object-clicked arguments: one public int objID, stored unchecked by the
 * constructor for handlers of the delegate below.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_ObjectDblClickedEvent
    {
        public int objID;

        public IChemDrawEvents_ObjectDblClickedEvent(int objID)
        {
            this.objID = objID;
        }
    }

    public delegate void IChemDrawEvents_ObjectDblClickedEventHandler(object sender, IChemDrawEvents_ObjectDblClickedEvent e);
}
