using System;

namespace Telvotia.Grid
{
    public class TworDataGridViewComboBoxColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {

        public TworDataGridViewComboBoxColumn()
            : base()
        {
            // Cells show ControlItem.Caption. No ValueMember is set here.
            this.DisplayMember = "Caption";
        }

        public void AddItem(ControlItem item)
        {
            Items.Add(item);
        }

        public void AddItem(string display, int value)
        {
            ControlItem item = new ControlItem();
            item.Caption = display;
            item.Value = value;
            Items.Add(item);
        }

        public void AddItem(string display, string value)
        {
            ControlItem item = new ControlItem();
            item.Caption = display;
            item.Value = value;
            Items.Add(item);
        }

        public virtual string GetSpecialTag()
        {
            return "";
        }
        /// <summary>
        /// Value of the item in this column's cell of the grid's current row.
        /// </summary>
        public virtual object GetCurrentVal()
        {
            ControlItem current = (ControlItem)this.DataGridView.CurrentRow.Cells[this.Index].Value;
            return current.Value;
        }

        /// <summary>
        /// Puts the first item whose Value matches into this column's cell of the grid's current
        /// row. Compares with Value.Equals, so an item with a null Value throws. The int 1 does
        /// not match the string "1".
        /// </summary>
        public void SelectValue(object val)
        {
            bool found = false;
            for (int i = 0; !found && i < Items.Count; i++)
            {
                ControlItem item = (ControlItem)Items[i];
                if (item.Value.Equals(val))
                {
                    found = true;
                    this.DataGridView.CurrentRow.Cells[this.Index].Value = item;
                }
            }

        }
    }
}
