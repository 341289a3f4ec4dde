/*
 * Checks how ColorPickerCell paints and parses, and how ColorPickerEditingControl handles keys and
 * leaving. Painting is checked by drawing the whole grid into a bitmap and sampling pixels: the
 * swatch colour near the cell's left edge, and a count of dark pixels in the text area to its
 * right. Two small subclasses supply what the tests need: LeavingControl raises the protected
 * OnLeave, and RecordingGrid keeps the dirty flag the editing control reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerEditing;
using WelviVio.Public.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class ColorPickerTests
    {
        private class LeavingControl : ColorPickerEditingControl
        {
            public void LeaveFocus()
            {
                // OnLeave is protected, so only a subclass can raise the leave that the editing
                // control reacts to.
                OnLeave(EventArgs.Empty);
            }
        }

        // Mono's grid does not keep the dirty flag, so the grid records what it is told.
        private class RecordingGrid : DataGridView
        {
            public bool CurrentCellMarkedDirty;

            public override void NotifyCurrentCellDirty(bool dirty)
            {
                CurrentCellMarkedDirty = dirty;
                // The base call keeps the grid's own handling after the flag is recorded.
                base.NotifyCurrentCellDirty(dirty);
            }
        }

        [Fact]
        public void CellPaintsASwatchAndTheColourName()
        {
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView { Size = new Size(300, 120), AllowUserToAddRows = false };
                grid.Columns.Add(new DataGridViewColumn(new ColorPickerCell()) { Width = 150 });
                form.Controls.Add(grid);
                grid.Rows.Add(Color.Red);
                // The second row has no value, so its cell is expected to show only the style's
                // yellow back colour, with no swatch and no text.
                grid.Rows.Add();
                grid.Rows[1].Cells[0].Style.BackColor = Color.Yellow;
                form.Show();
                // Clearing the selection stops the first cell from being drawn in selection
                // colours, which would change the sampled pixels.
                grid.ClearSelection();
                Bitmap bitmap = new Bitmap(grid.Width, grid.Height);
                grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));

                Rectangle named = grid.GetCellDisplayRectangle(0, 0, false);
                // A point ten pixels in from the left edge, at mid-height, is expected to fall
                // inside the swatch, so it must be exactly red.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(named.X + 10, named.Y + named.Height / 2).ToArgb());
                Assert.True(DarkPixels(bitmap, named) > 0);

                Rectangle empty = grid.GetCellDisplayRectangle(0, 1, false);
                Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(empty.X + 10, empty.Y + empty.Height / 2).ToArgb());
                Assert.Equal(0, DarkPixels(bitmap, empty));
            }
        }

        // Dark pixels in the text area that GetDisplayLayout puts beside the swatch.
        private static int DarkPixels(Bitmap bitmap, Rectangle cell)
        {
            int count = 0;
            // Scanning starts 32 pixels in, past the swatch, and margins of 2 or 3 pixels skip the
            // cell borders. For a 150-pixel-wide cell this scans columns 32 to 147 from its left
            // edge, and pixels with brightness under 0.3 count as text.
            for (int x = cell.X + 32; x < cell.Right - 2; x++)
            {
                for (int y = cell.Y + 3; y < cell.Bottom - 3; y++)
                {
                    count += bitmap.GetPixel(x, y).GetBrightness() < 0.3f ? 1 : 0;
                }
            }
            return count;
        }

        [Fact]
        public void TypedTextIsParsedToAColour()
        {
            ColorPickerCell cell = new ColorPickerCell();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // Hex text with no prefix is read as RRGGBB. ToArgb is compared because Color equality
            // also compares whether a colour is named, so FromArgb(255, 0, 0) does not equal
            // Color.Red.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ((Color)cell.ParseFormattedValue("FF0000", style, null, null)).ToArgb());
            // A known name parses to the named Color itself, so plain equality holds.
            Assert.Equal(Color.Red, cell.ParseFormattedValue("Red", style, null, null));
        }

        [Fact]
        public void EditingControlKeepsItsKeysAndMarksTheCellDirtyOnLeave()
        {
            LeavingControl control = new LeavingControl();
            // The grid hands the cell's formatted value in when editing begins.
            control.EditingControlFormattedValue = "Green";
            Assert.Equal(Color.Green, control.Color);
            Assert.Equal("Green", control.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit));
            // Arrow and paging keys stay with the control even with Shift held. A letter goes to
            // the grid unless the grid passes false to say it does not want the key.
            Assert.True(control.EditingControlWantsInputKey(Keys.Left, true));
            Assert.True(control.EditingControlWantsInputKey(Keys.PageDown | Keys.Shift, true));
            Assert.False(control.EditingControlWantsInputKey(Keys.A, true));
            Assert.True(control.EditingControlWantsInputKey(Keys.A, false));

            RecordingGrid grid = new RecordingGrid();
            // The control needs its grid before it can report a dirty cell when it loses focus.
            control.EditingControlDataGridView = grid;
            control.LeaveFocus();
            Assert.True(grid.CurrentCellMarkedDirty);
            Assert.True(control.EditingControlValueChanged);
        }
    }
}
