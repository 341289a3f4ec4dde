/*
 * Provides a DataGridView cell that stores a System.Drawing.Color and edits it with
 * ColorPickerEditingControl. When editing starts, the cell copies its color into the grid's
 * editing control. When the edit is committed, ParseFormattedValue converts the picker's text back
 * to a Color. Painting draws a swatch of the color at the left of the cell with the color's name
 * beside it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace WelviVio.Public.Forms
    {
    public class ColorPickerCell : DataGridViewTextBoxCell {
        ColorPickerEditing.ColorPickerEditingControl _sColorPicker;
        public ColorPickerCell() {
            
        }
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {

            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid has already created an instance of EditType, so this cast gets that
            // control.
            _sColorPicker = DataGridView.EditingControl as ColorPickerEditing.ColorPickerEditingControl;

            // Exact type check: only a stored Color is copied, so a null or other value leaves the
            // picker's current color.
            if (this.Value != null && this.Value.GetType() == typeof(System.Drawing.Color))
            {
                _sColorPicker.Color = (System.Drawing.Color)this.Value;
            }
        }


        public override Type EditType
        {
            get
            {
                return typeof(ColorPickerEditing.ColorPickerEditingControl);
            }
        }
        public override Type ValueType
        {
            get
            {
                return typeof(System.Drawing.Color);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return System.Drawing.Color.White;
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {

            // Nulled so the base text-box painting draws background and borders without its own
            // text, which would overlap the swatch and name drawn below.
            formattedValue = null;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle colorBoxRect = new Rectangle();
            RectangleF textBoxRect = new RectangleF();
            this.GetDisplayLayout(cellBounds, ref colorBoxRect, ref textBoxRect);
            // Swatch and name are drawn only when the background part is requested.
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                System.Drawing.SolidBrush cellBackground;
                if (value != null && value.GetType() == typeof(System.Drawing.Color))
                {
                    cellBackground = new System.Drawing.SolidBrush((System.Drawing.Color)value);
                }
                else
                {
                    // A non-Color value shows a swatch in the cell's back color.
                    cellBackground = new System.Drawing.SolidBrush(cellStyle.BackColor);
                }
                graphics.FillRectangle(cellBackground, colorBoxRect);
                graphics.DrawRectangle(Pens.Black, colorBoxRect);
                if (value is System.Drawing.Color)
                {
                    graphics.DrawString(((System.Drawing.Color)value).Name, cellStyle.Font, Brushes.Black, textBoxRect);
                }
                cellBackground.Dispose();
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            int colorValue;
            // Hex-only text such as FF8800, or the picker's ffff8800, gets a # prefix so the type
            // converter reads it as a color code; names such as Red are not hex and pass through
            // unchanged.
            if (int.TryParse(formattedValue.ToString(), System.Globalization.NumberStyles.HexNumber
                , null, out colorValue))
            {
                return base.ParseFormattedValue("#" + formattedValue.ToString(), cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
        protected virtual void GetDisplayLayout(Rectangle CellRect, ref Rectangle colorBoxRect, ref RectangleF textBoxRect)
        {

            // For a cell at X 10, Y 20 that is 100 wide and 24 high, the swatch sits at 12,21
            // sized 25 by 20, and the text runs from 42,23 to 108,41.
            colorBoxRect.X = CellRect.X + 2;
            colorBoxRect.Y = CellRect.Y + 1;
            colorBoxRect.Size = new System.Drawing.Size(25, CellRect.Height - 4);
            textBoxRect = RectangleF.FromLTRB(colorBoxRect.X + colorBoxRect.Width + 5
                , colorBoxRect.Y + 2
                , CellRect.X + CellRect.Width - 2
                , colorBoxRect.Y + colorBoxRect.Height);

        }
    }
}
