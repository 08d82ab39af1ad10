/*
 * A checked list box of ControlItem entries that shows each Caption and saves the checked items'
 * Values as one comma-joined string. SetCurrentVal reads that string back, so saving and restoring
 * go through the same format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvotia.Controls
{
    public class TworCheckListBox:CheckedListBox,TworControl
    {        
        public TworCheckListBox()
        {
            // The list shows the Caption property of each ControlItem rather than its ToString
            // text.
            this.DisplayMember = "Caption";
        }

        public void AddItem(ControlItem item)
        {
            this.Items.Add(item);
        }

        public void AddItem(string display,int value)
        {
            ControlItem item = new ControlItem();
            item.Caption = display;
            item.Value = value;
            this.Items.Add(item);
        }

        public void AddItem(string display, string value)
        {
            ControlItem item = new ControlItem();
            item.Caption = display;
            item.Value = value;
            this.Items.Add(item);
        }

        /// <summary>
        /// Returns an empty tag here; it is virtual so that derived lists can supply their own.
        /// </summary>
        public virtual string GetSpecialTag()
        {
            return "";
        }

        /// <summary>
        /// Joins the Value text of the checked items in list order. For example, if items with
        /// values 3 and 7 are checked, the result is "3,7"; if none are checked, it is an empty
        /// string.
        /// </summary>
        public virtual object GetCurrentVal()
        {
            string strVal = "";
            for (int i = 0; i < Items.Count; i++)
            {
                if (this.GetItemChecked(i))
                {
                    // Every item must be a ControlItem, or this cast throws.
                    ControlItem item = (ControlItem)Items[i];
                    strVal += item.Value.ToString() + ",";
                }
            }
            // Drops the comma left after the last value.
            if (strVal.Length > 0)
                strVal = strVal.Remove(strVal.Length - 1);
            return strVal;
        }

        /// <summary>
        /// Restores what GetCurrentVal saved: an item is checked when the text of its Value is in
        /// the comma-separated list, for example "3,7".
        /// </summary>
        public void SetCurrentVal(object val)
        {
            if (val == null)
                return;
            List<string> wartosci = new List<string>(val.ToString().Split(','));
            for (int i = 0; i < Items.Count; i++)
            {
                ControlItem item = (ControlItem)Items[i];
                // Items whose Value text is not in the list are unchecked, so this replaces the
                // whole checked state.
                SetItemChecked(i, wartosci.Contains(item.Value.ToString()));
            }
        }

        public void SelectValue(object val)
        {
            bool bFound = false;
            for (int i = 0; !bFound && i < Items.Count; i++)
            {
                ControlItem item = (ControlItem)Items[i];
                // Equals also compares types, so the int 3 does not match the string "3". Only the
                // first matching item is checked, and other items keep their state.
                if (item.Value.Equals(val))
                {
                    bFound = true;
                    SetItemChecked(i, true);
                    break;
                }
            }
        }
    }
}
