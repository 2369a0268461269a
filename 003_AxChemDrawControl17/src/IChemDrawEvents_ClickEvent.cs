/*
 * Wraps one bool, cancel, for handlers of the delegate below; the public field stays writable
 * after construction.
 */
namespace AxChemDrawControl17
{
    public class IChemDrawEvents_ClickEvent
    {
        public bool cancel;

        public IChemDrawEvents_ClickEvent(bool cancel)
        {
            this.cancel = cancel;
        }
    }

    public delegate void IChemDrawEvents_ClickEventHandler(object sender, IChemDrawEvents_ClickEvent e);
}
