/*
 * A DataGridView that loads its rows from a stored SQL query and keeps its column widths in the
 * current user's registry. SetQuery stores the query text, and AddToControlsHashtable registers
 * controls under tag strings that appear in that text. RefreshGrid replaces each tag with a
 * parameter filled from the control's current value and then binds the result. setKeyName must be
 * called before SaveColumnsWidth or LoadColumnsWidth, because both open the subkey it names.
 */
using System;
using System.Windows.Forms;
using Telvotia.Controls;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Telvotia.Grid
{
    public class TworGrid : DataGridView
    {
        public TworGrid()
		{
			_tworControls=new System.Collections.Hashtable();
		}


        //metody i zmienne klasowe

        private string _keyName;
        private string _strQuery;
        //trzymanie kontrolek bo można pobierać ich wartość
        private System.Collections.Hashtable _tworControls;
        /// <summary>
        /// przypisanie zapytania do grida
        /// </summary>
        /// <param name="strQuery"></param>
        public void SetQuery(string strQuery)
        {
            _strQuery = strQuery;
        }

        /// <summary>
        /// odświeżenie danych grida
        /// </summary>
        /// <param name="sqlConn">połączenie do bazy z danymi</param>
        public void RefreshGrid(SqlConnection sqlConn)
        {
            string strFinalQuery = _strQuery;
            try
            {
                // wartości kontrolek idą do zapytania jako parametry @p0, @p1... w miejsce ich znaczników,
                // więc znacznik stoi tam, gdzie wartość, a nie w apostrofach
                SqlCommand cmd = new SqlCommand("", sqlConn);
                foreach (object key in _tworControls.Keys)
                {
                    TworControl control = (TworControl)_tworControls[key];
                    // Names follow the count already added, so the first control gets @p0, the
                    // second @p1, and so on.
                    string strParam = "@p" + cmd.Parameters.Count;
                    // Replace changes every occurrence of the tag, so a query that uses #MAGAZYN#
                    // twice gets @p0 in both places with a single parameter.
                    strFinalQuery = strFinalQuery.Replace(key.ToString(), strParam);
                    cmd.Parameters.AddWithValue(strParam, control.GetCurrentVal());
                }
                cmd.CommandText = strFinalQuery;
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                // Assigning the new table as DataSource shows its rows in the grid.
                DataSource = dt;
            }
            catch (Exception fromGen)
            {
                // The logged query shows parameter names, not the values.
                TworLog.getInstance().LogError("BŁĄD przy odświeżaniu grida: " + strFinalQuery + " " + fromGen.Message);
            }
        }

        public void AddToControlsHashtable(TworControl control, string strName)
        {
            _tworControls.Add(strName, control);
        }

        public void setKeyName(string strKeyName)
        {
            _keyName = strKeyName;
        }

        public void SaveColumnsWidth()
        {
            RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            RegistryKey o1 = oSoftware.CreateSubKey(_keyName);
            oSoftware.Close();
            foreach (DataGridViewColumn col in this.Columns)
            {
                // Spaces in column names become underscores in the value name, and
                // LoadColumnsWidth uses the same mapping to read it back.
                o1.SetValue ( col.Name.Replace(" ", "_"),col.Width);
            }
            o1.Close();
        }

        public void LoadColumnsWidth()
        {
            RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree); // Opening The Requested Key
            RegistryKey o1 = oSoftware.CreateSubKey(_keyName);
            oSoftware.Close();
            foreach (DataGridViewColumn col in Columns)
            {
                // A result of -1 means no width is stored, and that column keeps its current
                // width.
                int nWidth = (int)o1.GetValue(col.Name.Replace(" ","_"),-1);
                if (col != null && nWidth!=-1)
                {
                    try
                    {
                        // Errors from one width are ignored so the remaining columns still load.
                        col.Width = nWidth;

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            o1.Close();
        }

        /// <summary>
        /// ustawienie formatu kolumny jak wartośc dewizowa
        /// </summary>
        /// <param name="strColumName">nazwa kolumny</param>
        public void SetCurrencyColumn(string strColumName)
        {
            try
            {
                this.Columns[strColumName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Format "n2" shows two decimals with group separators; for example, 1234.5
                // appears as 1,234.50 under an English culture.
                this.Columns[strColumName].DefaultCellStyle.Format = "n2";
            }
            catch (Exception fromGen)
            {
                TworLog.getInstance().LogError("Błąd ustawiania kolumny: " + fromGen.Message);
            }
        }


    }
}
