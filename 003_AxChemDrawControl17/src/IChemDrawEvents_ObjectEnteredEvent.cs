/*
 * Carries objID to handlers of the delegate below; the constructor accepts any int unvalidated and
 * the field remains writable.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_ObjectEnteredEvent
    {
        public int objID;

        public IChemDrawEvents_ObjectEnteredEvent(int objID)
        {
            this.objID = objID;
        }
    }

    public delegate void IChemDrawEvents_ObjectEnteredEventHandler(object sender, IChemDrawEvents_ObjectEnteredEvent e);
}
