/*
 * Drives the login dialog and a sample form through their modal loops: timer callbacks fill
 * fields, press buttons and read values back. Saved settings are read from HKCU under the current
 * application name, so each test sets its own name first and starts from an empty key. In the
 * login test the order matters: the first login saves server, database and password, and the two
 * later Logowanie instances read them back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Przyklad;
using Telvotia;
using Telvotia.Forms;
using Xunit;

namespace Tests
{
    [Collection("Baza")]
    public class FormyTests
    {
        private readonly BazaDemo _baza;

        public FormyTests(BazaDemo baza)
        {
            _baza = baza;
        }

        /// <summary>
        /// Controls.Find searches nested containers, and the [0] index throws if no control has
        /// that name.
        /// </summary>
        private static TextBox Pole(Form f, string strNazwa)
        {
            return (TextBox)f.Controls.Find(strNazwa, true)[0];
        }

        private static void Klik(Form f, string strNazwa)
        {
            ((Button)f.Controls.Find(strNazwa, true)[0]).PerformClick();
        }

        /// <summary>
        /// Points every login field at the fixture server on the loopback address.
        /// </summary>
        private void Wpisz(Form f, string strHaslo)
        {
            Pole(f, "txtSerwer").Text = "127.0.0.1," + _baza.Serwer.Port;
            Pole(f, "txtBaza").Text = "Demo";
            Pole(f, "txtUzytkownik").Text = "sa";
            Pole(f, "txtHaslo").Text = strHaslo;
        }

        /// <summary>
        /// Reads one saved setting from the key named after the current application name; the key
        /// must already exist, because OpenSubKey returns null otherwise.
        /// </summary>
        private static object Ustawienie(string strNazwa)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\Telvotia\\" + TworApplication.getInstance().GetName()))
                return k.GetValue(strNazwa);
        }

        [Fact]
        public void Logowanie_PolaczenieZapisIPonowneLogowanie()
        {
            // A fresh name means no saved settings yet, so the server field is expected to start
            // empty.
            TworApplication.getInstance().SetName("TestLogowanie");
            PrzykladForm okno = new PrzykladForm();
            SqlConnection conOkna = null;
            Logowanie log = new Logowanie("Przykład", okno, new[] { "E" });
            // Two timers run at once. The login timer fills the fields and connects. After a
            // successful connection the sample form opens, and the second timer reads that form's
            // private _sqlConn by reflection before closing it.
            using (Pomocnik.ZamknijGdyOtwarte(f => f is PrzykladForm, f => { conOkna = (SqlConnection)typeof(TworForm).GetField("_sqlConn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); f.Close(); }))
            using (Pomocnik.ZamknijGdyOtwarte(f => f is Logowanie, f => { Assert.Equal("", Pole(f, "txtSerwer").Text); Wpisz(f, BazaDemo.Haslo); Klik(f, "btnConnect"); }))
                Assert.Equal(DialogResult.OK, log.ShowDialog());
            // The form receives the very same open connection that the dialog later returns.
            Assert.Equal(ConnectionState.Open, conOkna.State);
            Assert.Same(log.getConnection(), conOkna);
            Assert.Equal("Demo", Ustawienie("Baza"));
            // The stored password must be non-empty and must not contain the plain password.
            string strZapisane = (string)Ustawienie("Haslo");
            Assert.NotEqual("", strZapisane);
            Assert.DoesNotContain(BazaDemo.Haslo, strZapisane);

            // With settings already saved, the parameterless constructor returns OK without any
            // timer closing a window, so it connects straight from the saved values.
            Logowanie automatyczne = new Logowanie();
            Assert.Equal(DialogResult.OK, automatyczne.ShowDialog());
            Assert.Equal(ConnectionState.Open, automatyczne.getConnection().State);

            // This constructor still shows the dialog, with the title taken from the argument and
            // the password field refilled with the saved plain password; Cancel leaves no
            // connection.
            Logowanie wypelnione = new Logowanie("Tytuł okna", new PrzykladForm(), new[] { "F" });
            string strTytul = null, strHaslo = null;
            using (Pomocnik.ZamknijGdyOtwarte(f => f is Logowanie, f => { strTytul = f.Text; strHaslo = Pole(f, "txtHaslo").Text; Klik(f, "btnCancel"); }))
                Assert.Equal(DialogResult.Cancel, wypelnione.ShowDialog());
            Assert.Equal("Tytuł okna", strTytul);
            Assert.Equal(BazaDemo.Haslo, strHaslo);
            Assert.Null(wypelnione.getConnection());
        }

        [Fact]
        public void Logowanie_BledneHasloOstrzega()
        {
            TworApplication.getInstance().SetName("TestLogowanieBlad");
            Logowanie log = new Logowanie("Przykład", new PrzykladForm(), new[] { "E" });
            string strOstrzezenie = null;
            // The warning box opens during the btnConnect click inside the login timer's callback.
            // The outer timer keeps ticking in the message box's own modal loop, reads and closes
            // it, and only then is Cancel pressed.
            using (Pomocnik.ZamknijGdyOtwarte(f => f.GetType().Name == "MessageBoxForm", f => { strOstrzezenie = Pomocnik.Tekst(f); f.Close(); }))
            using (Pomocnik.ZamknijGdyOtwarte(f => f is Logowanie, f => { Wpisz(f, "zle"); Klik(f, "btnConnect"); Klik(f, "btnCancel"); }))
                log.ShowDialog();
            Assert.Equal("Błąd połączenia z bazą danych", strOstrzezenie);
            Assert.Null(log.getConnection());
        }

        [Fact]
        public void TworForm_PamietaPolozenieKontrolkiISzerokosciKolumn()
        {
            // A separate name keeps this form's saved layout and filters away from the other
            // tests.
            TworApplication.getInstance().SetName("TestTworForm");
            using (SqlConnection con = _baza.Otworz())
            {
                // First showing sets bounds, filter values and a column width; closing the form
                // stores them.
                PrzykladForm pierwsze = new PrzykladForm();
                pierwsze.SetConnection(con);
                using (Pomocnik.ZamknijGdyOtwarte(f => f is PrzykladForm, f =>
                {
                    PrzykladForm p = (PrzykladForm)f;
                    p.SetBounds(40, 50, 500, 360);
                    p.txtNumer.Text = "WZ";
                    p.cbMagazyn.SelectValue(2);
                    p.lbTypy.SetItemChecked(1, true);
                    p.gridDokumenty.Columns["dok_NrPelny"].Width = 137;
                    p.Close();
                }))
                    pierwsze.ShowDialog();

                PrzykladForm drugie = new PrzykladForm();
                drugie.SetConnection(con);
                using (Pomocnik.ZamknijGdyOtwarte(f => f is PrzykladForm, f =>
                {
                    PrzykladForm p = (PrzykladForm)f;
                    // Second showing restores everything: the warehouse combo gives back an int 2,
                    // the check list gives back the string "2", and the restored filters leave
                    // exactly one document row.
                    Assert.Equal(new System.Drawing.Rectangle(40, 50, 500, 360), p.Bounds);
                    Assert.Equal("WZ", p.txtNumer.Text);
                    Assert.Equal(2, p.cbMagazyn.GetCurrentVal());
                    Assert.Equal("2", p.lbTypy.GetCurrentVal());
                    Assert.Equal(137, p.gridDokumenty.Columns["dok_NrPelny"].Width);
                    Assert.Equal(1, p.gridDokumenty.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                    // Clears the warehouse and narrows the column before closing; the third
                    // showing must read back 99, not 137.
                    p.cbMagazyn.SelectedIndex = -1;
                    p.gridDokumenty.Columns["dok_NrPelny"].Width = 99;
                    p.Close();
                }))
                    drugie.ShowDialog();

                PrzykladForm trzecie = new PrzykladForm();
                trzecie.SetConnection(con);
                int nSzerokosc = 0;
                using (Pomocnik.ZamknijGdyOtwarte(f => f is PrzykladForm, f => { nSzerokosc = ((PrzykladForm)f).gridDokumenty.Columns["dok_NrPelny"].Width; f.Close(); }))
                    trzecie.ShowDialog();
                Assert.Equal(99, nSzerokosc);
            }
        }

        [Fact]
        public void ProcessKeyDown_CtrlF3UstawiaOstrzezenia()
        {
            TworApplication.getInstance().SetName("TestKlawisze");
            // Starts from error level so the switch to warning can be seen.
            TworLog.getInstance().SetLogLevel(TworLog.LOG_ERROR);
            using (PrzykladForm okno = new PrzykladForm())
            using (Pomocnik.ZamknijGdyOtwarte(f => f.GetType().Name == "MessageBoxForm", f => f.Close()))
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(okno, new object[] { new KeyEventArgs(Keys.Control | Keys.F3) });
            Assert.Equal(TworLog.LOG_WARNING, TworLog.getInstance().m_LogLevel);
            // The log object is a single shared instance, so its level is reset for the other
            // tests.
            TworLog.getInstance().SetLogLevel(TworLog.LOG_ERROR);
        }
    }
}
