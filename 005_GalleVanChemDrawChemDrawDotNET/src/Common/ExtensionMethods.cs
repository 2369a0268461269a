/*
 * WinForms helpers: one disposes every control in a collection, the other centres a form in the
 * working area of the screen it is on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Common
{
    /// <summary>
    /// Extension Methods
    /// </summary>
    public static class ExtensionMethods
    {
        public static void ClearAndDispose(this Control.ControlCollection controls)
        {
            // Runs backwards because disposing a child removes it from this collection, which
            // would shift the indices of a forward loop.
            for (var counter = controls.Count - 1; counter >= 0; counter--)
            {
                controls[counter].Dispose();
            }
        }

        public static void CenterOnScreen(this Form form)
        {
            var currentScreen = Screen.FromControl(form);
            // Integer division; for example, a 1920-wide working area at X 0 and an 800-wide form
            // give X 560.
            var xPos = currentScreen.WorkingArea.X + (currentScreen.WorkingArea.Width - form.Size.Width) / 2;
            var yPos = currentScreen.WorkingArea.Y + (currentScreen.WorkingArea.Height - form.Size.Height) / 2;
            form.Location = new Point(xPos, yPos);
        }
    }
}
