using System.Drawing;
using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Controls
{
    /// <summary>
    /// A button cell that paints itself greyed out while Enabled is false. Clicks still reach the
    /// grid; its owner checks Enabled before acting on them.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        public DataGridViewDisableButtonCell()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        // The grid makes its cells by cloning the column's template, so Enabled has to be copied.
        public override object Clone()
        {
            var cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                    errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (var brush = new SolidBrush(cellStyle.BackColor))
                {
                    graphics.FillRectangle(brush, cellBounds);
                }
            }

            if ((paintParts & DataGridViewPaintParts.Border) != 0)
            {
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            // The button fills the cell inside its borders and the style's padding, as an enabled one does.
            Rectangle borders = BorderWidths(advancedBorderStyle);
            Padding padding = cellStyle.Padding;
            var buttonArea = new Rectangle(
                cellBounds.X + borders.X + padding.Left,
                cellBounds.Y + borders.Y + padding.Top,
                cellBounds.Width - borders.X - borders.Width - padding.Horizontal,
                cellBounds.Height - borders.Y - borders.Height - padding.Vertical);

            ControlPaint.DrawButton(graphics, buttonArea, ButtonState.Inactive);
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, buttonArea, SystemColors.GrayText);
        }
    }
}
