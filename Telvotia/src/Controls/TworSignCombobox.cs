/*
 * Offers comparison choices for search conditions, each with a Polish caption and an operator
 * string as its value.
 */
using System.Windows.Forms;

namespace Telvotia.Controls
{
    public class TworSignCombobox : TworCombobox
    {
        /// <summary>
        /// wypełnia standardowym zestawem ikon typu combobox
        /// </summary>
        public virtual void Fill()
        {
            AddItem("(dowolny)","%");
            AddItem("mniejszy lub równy", "<=");
            AddItem("poniżej","<");
            AddItem("powyżej",">");
            AddItem("równy","=");
            AddItem("większy lub równy", ">=");
            // This value holds two operators separated by a space.
            AddItem("z przedziału",">= <=");
        }
    }
}
