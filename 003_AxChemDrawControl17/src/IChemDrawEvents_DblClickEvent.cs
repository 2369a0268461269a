/*
 * Mirrors the click arguments: one public bool, cancel, set by the constructor and writable by any
 * handler afterward.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_DblClickEvent
    {
        public bool cancel;

        public IChemDrawEvents_DblClickEvent(bool cancel)
        {
            this.cancel = cancel;
        }
    }

    public delegate void IChemDrawEvents_DblClickEventHandler(object sender, IChemDrawEvents_DblClickEvent e);
}
