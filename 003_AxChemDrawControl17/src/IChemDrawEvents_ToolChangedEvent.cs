/*
 * Pairs a CDToolType value with a short subType for handlers of the delegate below; the
 * constructor stores both without checks, and both fields remain publicly writable.
 */
namespace AxChemDrawControl17
{
    using ChemDrawControl17;

    public class IChemDrawEvents_ToolChangedEvent
    {
        public CDToolType toolType;
        public short subType;

        public IChemDrawEvents_ToolChangedEvent(CDToolType toolType, short subType)
        {
            this.toolType = toolType;
            this.subType = subType;
        }
    }

    public delegate void IChemDrawEvents_ToolChangedEventHandler(object sender, IChemDrawEvents_ToolChangedEvent e);
}
