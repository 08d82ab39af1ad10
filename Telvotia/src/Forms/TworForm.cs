using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlClient;
using Telvotia.Controls;
using Telvotia.Grid;
namespace Telvotia.Forms
{
    /// <summary>
    /// Okno dialogowe używając tej klasy można łatwo otworzyć okno dialogowe i zachować jego pozycję i kontrolki na nim
    /// </summary>
    public class TworForm : Form
    {
        protected SqlConnection _sqlConn;        
        
        //informacja czy wszystkie dane kontrolek dialogu zostały załadowane z rejestru
        public bool _bDataInitialized;
        //używane jeśli chcemy żeby ładowanie okna dialogowego było od razu do wyciągnięcia z środka programu w celu ustawienia np połączenia sql
        public bool _bNoShowDialogFromLogowanie;
        //używane jeśli chcemy żeby okno widoczne było tylko przez jakąś chwilę (typowy splash screen)
        public bool _bCloseAfterShow;
        //wyświetlanie w tytule wskazania na jaki serwer/bazę aktualnie jesteśmy podpięci
        public bool _bPokazujSerwer;
        public string _strFormName;

        //trzymanie kontrolek bo można pobierać ich wartość
        public System.Collections.Hashtable _tworControls;
        

        protected void AddToControlsHashtable(TworControl control, string strName)
        {
            _tworControls.Add(strName, control);
        }

        //trzymanie gridów bo można pobierać ich wartość
        public System.Collections.Hashtable _tworGrids;
        protected void AddToGridsHashtable(TworGrid control, string strName)
        {
            _tworGrids.Add(strName, control);
        }





        /// <summary>
        /// konstruktor okna dialogowego
        /// klasa dziedziczy po standardowym Form'ie i uzupełnia go o 
        ///     automatyczny zapis i odczyt pozycji i dodatkowych parametrów okna dialogowego
        ///     obsługę połączenia do bazy danych
        ///     automatyczny zapis i odczyt pozycji poszczególnych kontrolek na oknie
        /// </summary>
        public TworForm()
        {
            
            _bDataInitialized = false;
            _tworControls = new System.Collections.Hashtable();
            _tworGrids = new System.Collections.Hashtable();
            _bNoShowDialogFromLogowanie = false;
            _bCloseAfterShow = true;
            _bPokazujSerwer = false;
            _strFormName = "";
        }

        public TworForm(string strFormName)
        {

            _bDataInitialized = false;
            _tworControls = new System.Collections.Hashtable();
            _tworGrids = new System.Collections.Hashtable();
            _bNoShowDialogFromLogowanie = false;
            _bCloseAfterShow = true;
            _bPokazujSerwer = false;
            _strFormName = strFormName;
        }

       
        /// <summary>
        /// ustawienie połączenia do bazy danych
        /// </summary>
        /// <param name="conn">connection ustanowione w oparciu o formularz logowania</param>
        public void SetConnection(SqlConnection conn)
        {
            _sqlConn = conn;
        }

        #region Windows Form Designer generated code

        private DateTimePicker dateTimePicker1;
        private void InitializeComponent()
        {
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(61, 142);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // TworForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "TworForm";
            this.Load += new System.EventHandler(this.TworForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TworForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion

        //my functions
         /// <summary>
        /// śledzenie załadowania okna
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TworForm_Load(object sender, System.EventArgs e)
        {
            
        }

         /// <summary>
        /// zapisywanie parametrów okna przeniesione normalnie do OnFormClosing ale jesli były ładowane tam jakieś nowe dane to i tak nie powinny być tu zapisywane
        /// </summary>
        protected virtual void SaveData()
        {
 
        }
        #region implementacja SELRIRENForm 
         


        /// <summary>
        /// załadowanie okna przywracanie jego pozycji
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree); // Opening The Requested Key
            RegistryKey o1 = oSoftware.CreateSubKey("Telvotia\\" + TworApplication.getInstance().GetName() +"\\" + _strFormName);// Creating A SubKey
            oSoftware.Close();

            int nWidth = (int)o1.GetValue("Width", -1);
            int nHeight = (int)o1.GetValue("Height", -1);

            this.Left = (int)o1.GetValue("Left", this.Left);
            this.Top = (int)o1.GetValue("Top", this.Top);
            if (nWidth > -1 )
            {
                this.Width = nWidth;
            }
            if (nHeight > -1)
            {
                this.Height = nHeight;
            }
            o1.Close();

            base.OnLoad(e);
        }

        /// <summary>
        /// ładowaie danych kontrolek i gridów, dodatkowe załadowanie pozycji okna
        /// </summary>
        protected virtual void LateLoadData()
        {
            try
            {
               
                TworGrid grid;
                foreach (object key in _tworGrids.Keys)
                {
                    grid = (TworGrid)_tworGrids[key];

                    grid.setKeyName("Telvotia\\" +TworApplication.getInstance().GetName() + "\\" + _strFormName + "\\" + key.ToString());
                    grid.LoadColumnsWidth();
                }

            }
            catch (Exception fromGen)
            {
                TworLog.getInstance().LogError("błąd ładowania danych do grida " + fromGen.Message);
            }
        }
        /// <summary>
        /// ładowanie pozycji kontrolek
        /// </summary>
        protected virtual void LoadData()
        {
            try
            {
                RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree); // Opening The Requested Key
                RegistryKey o1 = oSoftware.CreateSubKey("Telvotia\\" + TworApplication.getInstance().GetName() + "\\" + _strFormName);// Creating A SubKey
                oSoftware.Close();

                foreach (object key in _tworControls.Keys)
                {
                    object val = o1.GetValue(key.ToString(), null);
                    TworControl setting = (TworControl)_tworControls[key];
                    setting.SetCurrentVal(val);
                }
                o1.Close();
                _bDataInitialized = true;
            }
            catch (Exception fromGen)
            {
                TworLog.getInstance().LogError("błąd ładowania danych do kontrolek " + fromGen.Message);
            }
        }

        /// <summary>
        /// zapisywanie pozycji okna i kontrolek
        /// </summary>
        /// <param name="args"></param>
        protected override void OnFormClosing(FormClosingEventArgs args)
        {
            try
            {
                RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree); // Opening The Requested Key
                RegistryKey o1 = oSoftware.OpenSubKey("Telvotia\\" + TworApplication.getInstance().GetName() + "\\" + _strFormName, true);
                oSoftware.Close();
                
                // zminimalizowane lub zmaksymalizowane okno zapisuje swoje normalne położenie
                Rectangle rOkno = (this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds);
                o1.SetValue("Width", rOkno.Width);
                o1.SetValue("Height", rOkno.Height);
                o1.SetValue("Left", rOkno.Left);
                o1.SetValue("Top", rOkno.Top);

                TworControl setting;
                foreach (object key in _tworControls.Keys)
                {
                    setting = (TworControl)_tworControls[key];
                    // kontrolka bez wybranej wartości (null) nie jest zapisywana
                    if (setting.GetCurrentVal() != null)
                        o1.SetValue(key.ToString(), setting.GetCurrentVal());
                }
                o1.Close();

                TworGrid gridSetting;
                foreach (object key in _tworGrids.Keys)
                {
                    gridSetting = (TworGrid)_tworGrids[key];
                    gridSetting.SaveColumnsWidth();
                }
                base.OnFormClosing(args);
            }
            catch (Exception fromGen)
            {
                 TworLog.getInstance().LogError("błąd przy zamykaniu okna dialogowego" + fromGen.Message);
            }
        }
        /// <summary>
        /// dodatkowa obsługa klawiszy
        /// </summary>
        /// <param name="e"></param>
        protected virtual void ProcessKeyDown(KeyEventArgs e)
        {
            if ((e.Control && (e.KeyCode == Keys.F2)))
            {
                Telvotia.Utils.ShowInfo("Logowanie włączone - poziom INFORMACJE");
                TworLog.getInstance().SetLogLevel(TworLog.LOG_INFO); 
            }
            if ((e.Control && (e.KeyCode == Keys.F3)))
            {
                Telvotia.Utils.ShowInfo("Logowanie włączone - poziom OSTRZEŻENIA");
                TworLog.getInstance().SetLogLevel(TworLog.LOG_WARNING);
            }
            if ((e.Control && (e.KeyCode == Keys.F4)))
            {
                Telvotia.Utils.ShowInfo("Logowanie włączone - poziom tylko poważne BŁĘDY");
                TworLog.getInstance().SetLogLevel(TworLog.LOG_ERROR);
            }
            if (e.KeyCode == Keys.F1)
            {
                Utils.ShowCredits();
            }
        }

        #endregion
        protected void TworForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }
    }
}
