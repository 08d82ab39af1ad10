using System.Data.SqlClient;
using System.Data;

namespace Telvotia.Controls
{
    /// <summary>
    /// subclasja combobox'a zasilana danymi z bazy danych
    /// </summary>
    public class TworDBComboBox : TworCombobox
    {
        private SqlConnection _sqlConnection;

        public virtual void Fill()
        {
        }

        /// <summary>
        /// ustawienie połączenia z bazą danych
        /// </summary>
        /// <param name="sqlCon"></param>
        public void SetConnection(SqlConnection sqlCon)
        {
            _sqlConnection = sqlCon;
        }

        /// <summary>
        /// Zasilanie combobox'a na podstawie zapytania sql
        /// </summary>
        /// <param name="strSql">właściwe zapytanie</param>
        /// <param name="strIdColumn">nazwa kolumny z zapytania, której wartość będzie użyta jako value</param>
        /// <param name="strDisplayColumn">nazwa kolumny z zapytania, której wartość będzie użyta jako display</param>
        /// <param name="strDowolny">tekstowa reprezentacja elementu dowolny (puste jeśli ma nie być tej pozycji</param>
        /// <param name="strBrak">tekstowa reprezentacja elementu brak (puste jeśli ma nie być tej pozycji)</param>
        public void FillWithQuery(string strSql, string strIdColumn, string strDisplayColumn, string strDowolny, string strBrak)
        {
            try
            {
                if (strDowolny.Length > 0)
                {
                    ControlItem lastItem = new ControlItem();
                    lastItem.Caption = strDowolny;
                    lastItem.Value = -1;
                    AddItem(lastItem);
                }
                if (strBrak.Length > 0)
                {
                    ControlItem lastItem = new ControlItem();
                    lastItem.Caption = strBrak;
                    lastItem.Value = 0;
                    AddItem(lastItem);
                }
                DataTable table = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(strSql, _sqlConnection);
                da.Fill(table);
                foreach (DataRow row in table.Rows)
                {
                    string strDisplayValue = row[strDisplayColumn].ToString();
                    object objIdValue = row[strIdColumn];

                    ControlItem newItem = new ControlItem();
                    newItem.Caption = strDisplayValue;
                    newItem.Value = objIdValue;
                    AddItem(newItem);
                }
                if (Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }
            catch (System.Exception ex)
            {
                TworLog.getInstance().LogError("błąd w FillCombobox " + ex.Message);
            }
        }
    }
}
