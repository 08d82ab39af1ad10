/*
 * Login dialog that opens a SqlConnection from a server, a database and either Windows or SQL
 * credentials, keeps it in _sqlConn and hands it to the optional TworForm through SetConnection.
 * Settings persist per application under HKCU\Software\Telvotia\<application name>, with the
 * password encrypted by DPAPI for the current user and stored as Base64. When a form is passed,
 * the first argument picks the mode: "E" shows empty fields, "F" shows saved values, and anything
 * else connects automatically from saved values on load. Load must run before SaveSettings, since
 * only Load creates the registry key that SaveSettings opens for writing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Telvotia.Forms
{
    public partial class Logowanie : Form
    {
        #region FIELDS

        /// <summary>
        /// Modes stored in _type. 0 is also the field's default value, so the parameterless
        /// constructor connects automatically.
        /// </summary>
        const int LOG_AUTOMATICALLY = 0;
        const int SHOW_EMPTY_DIALOG = 1;
        const int SHOW_FILLED_DIALOG = 2;

        protected SqlConnection _sqlConn;
        protected TworForm _form;
        public int _uzyjSfery;
        protected int _type;
        protected String _strTytulOkna;

        #endregion

        #region FORM_METHODS

        public SqlConnection getConnection()
        {
            return _sqlConn;
        }

        public Logowanie()
        {
            _form = null;
            InitializeComponent();
        }

        /// <summary>
        /// The mode and the saved title are set only when form is non-null. With a null form, _type
        /// stays LOG_AUTOMATICALLY and the dialog closes with OK after a successful connect.
        /// </summary>
        public Logowanie(string strTytul, TworForm form, String[] args)
        {
            if (form != null)
            {
                // Kept as the base so that each connect rebuilds the title from it, and repeated
                // connects do not stack server and database suffixes.
                _strTytulOkna = form.Text;
                _type = LOG_AUTOMATICALLY;
                if (args != null && args.Length > 0)
                {
                    String strTryb = args[0];
                    if (strTryb == "E")
                        _type = SHOW_EMPTY_DIALOG;
                    if (strTryb == "F")
                        _type = SHOW_FILLED_DIALOG;
                }
            }

            _form = form;
            InitializeComponent();
            this.Text = strTytul;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Returns false without touching _sqlConn when the server or database is empty. Otherwise
        /// it builds the same connection strings as Sql.PrepareConnection: integrated security when
        /// bAutentykacja is true, else user id, with a password only when one was typed. On success
        /// _sqlConn holds the open connection. On failure it is set to null and a warning is
        /// logged, with no message to the user.
        /// </summary>
        private Boolean Polacz(string strSerwer, string strBaza, Boolean bAutentykacja, string strUzytkownik, string strHaslo)
        {
            string strConnection = "";
            if (strSerwer == "" || strBaza == "")
                return false;

            if (bAutentykacja == true)
                strConnection = "integrated security=SSPI;" +
                                        "data source=" + strSerwer + ";" +
                                        "persist security info=False;" +
                                        "initial catalog=" + strBaza + ";";
            else
            {
                if (strHaslo == "")
                    strConnection = "user id=" + strUzytkownik + ";" +
                                    "data source=" + strSerwer + ";" +
                                    "initial catalog=" + strBaza + ";";
                else
                    strConnection = "user id=" + strUzytkownik + ";" +
                                    "password=" + strHaslo + ";" +
                                    "data source=" + strSerwer + ";" +
                                    "initial catalog=" + strBaza + ";";
            }

            try
            {
                _sqlConn = new SqlConnection(strConnection);
                _sqlConn.Open();
                lblPolaczenie.Text = "POŁĄCZONO";
                return true;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogWarning("błąd połączenia " + strSerwer + " " + strBaza + " " + exc.Message);
                _sqlConn = null;
                lblPolaczenie.Text = "BRAK";
                return false;
            }
        }

        #endregion

        #region EVENTS

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // With a TworForm, this handler waits on its ShowDialog. It then closes with OK when
            // _bCloseAfterShow or _bNoShowDialogFromLogowanie is set, and otherwise shows the
            // login again.
            if (Polacz(txtSerwer.Text, txtBaza.Text, chAutentykacjaWindows.Checked, txtUzytkownik.Text, txtHaslo.Text) == true)
            {
                this.SaveSettings();
                if (_form != null)
                {
                    _form.SetConnection(_sqlConn);
                    if (_form._bPokazujSerwer)
                        _form.Text = _strTytulOkna + " serwer: " + txtSerwer.Text + ", baza: " + txtBaza.Text;
                    if (!_form._bNoShowDialogFromLogowanie)
                        _form.ShowDialog();
                    if (_form._bCloseAfterShow || _form._bNoShowDialogFromLogowanie)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                        this.Show();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                    
            }
            else
            {
                // On failure the user is warned, the connection reference is dropped and the typed
                // values are not saved.
                Utils.ShowWarning("Błąd połączenia z bazą danych");
                _sqlConn = null;
                lblPolaczenie.Text = "BRAK";
            }
        }

        /// <summary>
        /// CreateSubKey creates the per-application key when it is missing, which SaveSettings
        /// relies on. Saved values fill the fields in automatic and filled modes. In automatic mode
        /// a failed connect leaves the dialog open with those fields filled.
        /// </summary>
        private void Logowanie_Load(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser
            .OpenSubKey(@"Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);

            Microsoft.Win32.RegistryKey currentKey = softwareKey.CreateSubKey("Telvotia\\" + TworApplication.getInstance().GetName());
            softwareKey.Close();

            String strSerwer = (String)currentKey.GetValue("Serwer", "");
            String strBaza = (String)currentKey.GetValue("Baza", "");
            
            // The cast expects the DWORD that SaveSettings writes; a value of 1 means Windows
            // authentication.
            int iAuthType = (int)currentKey.GetValue("Autentykacja", 0);
            String strUser = (String)currentKey.GetValue("Uzytkownik", "");
            String strPass = OdczytajHaslo((String)currentKey.GetValue("Haslo", ""));
            currentKey.Close();

            if (_type == LOG_AUTOMATICALLY || _type == SHOW_FILLED_DIALOG)
            {
                txtSerwer.Text = strSerwer;
                txtBaza.Text = strBaza;
                
                txtUzytkownik.Text = strUser;
                txtHaslo.Text = strPass;

                chAutentykacjaWindows.Checked = (iAuthType == 1);
            }

            if (_type == LOG_AUTOMATICALLY)
            {
                if (Polacz(txtSerwer.Text, txtBaza.Text, chAutentykacjaWindows.Checked, txtUzytkownik.Text, txtHaslo.Text) == true)
                {
                    this.SaveSettings();
                    if (_form != null)
                    {
                        _form.SetConnection(_sqlConn);
                        // The login is hidden while the main form runs modally. Unlike in the
                        // click handler, only _bCloseAfterShow decides whether the login then
                        // closes.
                        this.Hide();
                        if (_form._bPokazujSerwer)
                            _form.Text = _strTytulOkna + " serwer: " + txtSerwer.Text + ", baza: " + txtBaza.Text;
                        if (!_form._bNoShowDialogFromLogowanie)
                            _form.ShowDialog();
                        if (_form._bCloseAfterShow)
                        {
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        else
                            this.Show();
                    }
                    else
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
        }

        private void SaveSettings()
        {
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser
            .OpenSubKey(@"Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);

            // Opened writable; this relies on Logowanie_Load having created the key.
            Microsoft.Win32.RegistryKey currentKey = softwareKey.OpenSubKey("Telvotia\\" + TworApplication.getInstance().GetName(), true);
            softwareKey.Close();
            currentKey.SetValue("Serwer", this.txtSerwer.Text);
            currentKey.SetValue("Baza", this.txtBaza.Text);

            currentKey.SetValue("Autentykacja", (this.chAutentykacjaWindows.Checked ? 1 : 0));
            currentKey.SetValue("Uzytkownik", this.txtUzytkownik.Text);
            currentKey.SetValue("Haslo", ZapiszHaslo(this.txtHaslo.Text));
            currentKey.Close();

        }

        /// <summary>
        /// Empty passwords are stored as an empty string. Others are encrypted with DPAPI for the
        /// current Windows user and Base64-encoded, so only that user can decrypt them.
        /// </summary>
        private static string ZapiszHaslo(string strHaslo)
        {
            if (String.IsNullOrEmpty(strHaslo))
                return "";
            byte[] dane = ProtectedData.Protect(Encoding.UTF8.GetBytes(strHaslo), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(dane);
        }

        /// <summary>
        /// Reverses ZapiszHaslo. A value that is not Base64, or cannot be decrypted for this user,
        /// is returned unchanged and used as the password as it is.
        /// </summary>
        private static string OdczytajHaslo(string strZapisane)
        {
            if (String.IsNullOrEmpty(strZapisane))
                return "";
            try
            {
                byte[] dane = ProtectedData.Unprotect(Convert.FromBase64String(strZapisane), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(dane);
            }
            catch (FormatException)
            {
                return strZapisane;
            }
            catch (CryptographicException)
            {
                return strZapisane;
            }
        }

        private void Logowanie_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Closes with Cancel; _sqlConn keeps whatever an earlier connect set.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
