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
                foreach (object key in _tworControls.Keys)
                {
                    TworControl control = (TworControl)_tworControls[key];
                    strFinalQuery = strFinalQuery.Replace(key.ToString(), control.GetCurrentVal().ToString());
                }
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(strFinalQuery, sqlConn);
                da.Fill(dt);

                DataSource = dt;
            }
            catch (Exception)
            {
                TworLog.getInstance().LogError("BŁĄD przy odświeżaniu grida: " + strFinalQuery);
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
            RegistryKey o1 = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            o1 = o1.OpenSubKey(_keyName, true);
            foreach (DataGridViewColumn col in this.Columns)
            {
                o1.SetValue ( col.Name.ToString().Replace(" ", "_"),col.Width);
            }
        }

        public void LoadColumnsWidth()
        {
            RegistryKey o1 = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree); // Opening The Requested Key
            o1 = o1.CreateSubKey(_keyName);
            foreach (DataGridViewColumn col in Columns)
            {
                int nWidth = (int)o1.GetValue(col.Name.Replace(" ","_"),-1);
                if (col != null && nWidth!=-1)
                {
                    try
                    {
                        col.Width = nWidth;

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return;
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
                this.Columns[strColumName].DefaultCellStyle.Format = "n2";
            }
            catch (Exception fromGen)
            {
                TworLog.getInstance().LogError("Błąd ustawiania kolumny: " + fromGen.Message);
            }
        }


    }
}
