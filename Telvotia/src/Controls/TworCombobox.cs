/*
 * A combo box whose items are ControlItem objects, shown by their Caption and read or set through
 * their Value. GetCurrentVal returns the selected item's Value or null, and SetCurrentVal selects
 * the first item whose Value equals the given one, falling back to the first item.
 */
using System.Windows.Forms;

namespace Telvotia.Controls
{
    /// <summary>
    /// Kontrolka typu Combobox obsługująca więcej niż dwa elementy - przeznaczona jako parametr wyszukiwania
    /// </summary>
    public class TworCombobox : ComboBox, TworControl
    {
		public TworCombobox()
		{
			// Makes the list show each item's Caption property instead of its ToString text.
			DisplayMember = "Caption";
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

        #region TworControl Members

        public virtual object GetCurrentVal()
        {
            if (SelectedItem != null)
            {
                ControlItem item = (ControlItem)SelectedItem;
                return item.Value;
            }
            else
                return null;
        }

        public void SetCurrentVal(object val)
        {
            SelectValue(val);
        }

        #endregion

        public void SelectValue(object val)
        {
            bool bResult = false;
            for (int i = 0; !bResult && i < Items.Count; ++i)
            {
                ControlItem curItem = (ControlItem)Items[i];
                // Each item needs a non-null Value because Equals is called on it, and boxed types
                // must match, so an int 5 never equals the string "5".
                if (curItem.Value.Equals(val))
                {
                    bResult = true;
                    SelectedIndex = i;
                    return;
                }
            }
            // With no match the first item is chosen; for example, an id missing from the list
            // selects "(dowolna)" when FillWithQuery added it.
            if (Items.Count > 0)
            {
                SelectedIndex = 0;
            }
        }
    }
}
