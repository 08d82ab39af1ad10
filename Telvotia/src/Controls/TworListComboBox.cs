using System.Windows.Forms;

namespace Telvotia.Controls
{
    /// <summary>
    /// Kontrolka typu Combobox gdzie nazwa i wartość to ten sam string
    /// </summary>
    public class TworListComboBox : TworCombobox
    {

        /// <summary>
        /// Dodaje elementy do comboboxa na podstawie przekazanego stringa - elementy rozdzielane # (hash)
        /// </summary>
        /// <param name="strLista">String który należy podzielić</param>
        public void FillWithStr(string strLista)
        {
            string strDisplay;
            string strValue;
            bool bKoniecStringa = false;
            while (strLista != "" && !bKoniecStringa)
            {
                strDisplay = strLista.Substring(0, strLista.IndexOf("#"));
                strLista = strLista.Substring(strLista.IndexOf("#") + 1);
                if (strLista.IndexOf("#") > -1)
                {
                    strValue = strLista.Substring(0, strLista.IndexOf("#"));
                }
                else
                {
                    strValue = strLista;
                    bKoniecStringa = true;
                }
                if (!bKoniecStringa)
                {
                    strLista = strLista.Substring(strLista.IndexOf("#") + 1);
                }
                ControlItem newitem = new ControlItem();
                newitem.Caption = strDisplay;
                newitem.Value = strValue;
                AddItem(newitem);
            }
        }
    }
}
