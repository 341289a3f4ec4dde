/*
 * Lets a DataGridView cell be edited with a color picker instead of typed text. The grid sets the
 * row index and grid reference and writes the starting value through EditingControlFormattedValue.
 * It reads the edit back as the color's name through GetEditingControlFormattedValue. Leaving the
 * control flags the value as changed and marks the grid's current cell dirty so the grid can
 * commit the new color.
 */
using System;
using System.Windows.Forms;
namespace ColorPickerEditing
    {
    internal class ColorPickerEditingControl : LaMarvin.Windows.Forms.ColorPicker, IDataGridViewEditingControl {
        private DataGridView _dataGridView;

        /// <summary>
        /// Set by NotifyDataGridViewOfValueChange when focus leaves, and read or cleared by the
        /// grid through EditingControlValueChanged.
        /// </summary>
        private bool _valueChanged;

        private int _rowIndex;

        public ColorPickerEditingControl() {
            
        }

        public object EditingControlFormattedValue {
            get {

                return this;

            }

            set {

                // ColorConverter accepts a known name such as Red or a hex form such as #FF0000,
                // and throws on text it cannot convert.
                this.Color = (System.Drawing.Color)new System.Drawing.ColorConverter().ConvertFrom(value);

            }

        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) {

            // Known colors give their name, others a hex ARGB string such as ffff8800, which
            // ColorPickerCell.ParseFormattedValue turns back into a color.
            return this.Color.Name;

        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) {

            this.Font = dataGridViewCellStyle.Font;

        }

        public int EditingControlRowIndex {

            get {

                return _rowIndex;

            }

            set {

                _rowIndex = value;

            }

        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey) {

                // Arrow and paging keys always stay with the picker; any other key goes to the
                // picker only when the grid does not claim it.
                switch (key & Keys.KeyCode)
                {

                    case Keys.PageUp:

                    case Keys.PageDown:

                    case Keys.End:

                    case Keys.Home:

                    case Keys.Left:

                    case Keys.Up:

                    case Keys.Right:

                    case Keys.Down:

                        {
                            return true;

                        }

                    default:

                        {
                            return !dataGridViewWantsInputKey;

                        }

                }

            }

        public void PrepareEditingControlForEdit(bool selectAll) {
        }

        public bool RepositionEditingControlOnValueChange {

            get {
                return false;
            }

        }

        public DataGridView EditingControlDataGridView {

            get {
                return _dataGridView;
            }

            set {
                _dataGridView = value;
            }

        }

        public bool EditingControlValueChanged {

            get {

                return _valueChanged;

            }

            set {

                _valueChanged = value;

            }

        }

        public Cursor EditingPanelCursor {

            get {

                return base.Cursor;

            }

        }

        protected virtual void NotifyDataGridViewOfValueChange() {

            // Set even when no grid is attached, so the flag alone still records the change.
            _valueChanged = true;

            if (_dataGridView != null) {

                _dataGridView.NotifyCurrentCellDirty(true);

            }

        }

        protected override void OnLeave(EventArgs e)
        {

            base.OnLeave(e);

            NotifyDataGridViewOfValueChange();

        }

    }

}
