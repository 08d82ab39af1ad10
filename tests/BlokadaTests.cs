/*
 * Runs the plugin and its form against the shared fixture's databases. The plugin is created by
 * type name, as a host would create it, and run with either an ADO connection object or a bare
 * string. The form is shown modally and driven by timer callbacks that set its checkbox and press
 * its buttons. After each step the test reads the database for the procedure and trigger. Demo is
 * used for the license refusal and the Blokada copy for the form, so the form's writes never reach
 * the database the refusal check reads.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using BlokadaWZ;
using Host;
using Telvotia.DBUtils;
using Xunit;

namespace Tests
{
    [Collection("Baza")]
    public class BlokadaTests
    {
        private const string Procedura = "twor_spSub_KontrolaPlatnika";
        private const string Wyzwalacz = "tr_DokDokument_WZKI_KontrolaPlatnosci";
        private readonly BazaDemo _baza;

        public BlokadaTests(BazaDemo baza)
        {
            _baza = baza;
        }

        /// <summary>
        /// Creates the plugin through the host interface and runs it. The timer accepts any visible
        /// form, so the first window that opens has its text captured and is closed, letting
        /// plugin.Wykonaj return; if nothing opens the result stays null.
        /// </summary>
        private string Wykonaj(object connection)
        {
            ZestManLib.IZestawienieWlasne plugin = (ZestManLib.IZestawienieWlasne)Activator.CreateInstance(Type.GetType("BlokadaWZ.BlokadaWZ, BlokadaWZ"));
            string strKomunikat = null;
            using (Pomocnik.ZamknijGdyOtwarte(f => true, f => { strKomunikat = Pomocnik.Tekst(f); f.Close(); }))
                plugin.Wykonaj(new DaneHosta { Connection = connection, PersonelIdentyfikator = "Szef" });
            return strKomunikat;
        }

        [Fact]
        public void Wykonaj_NaDemoOdmowaLicencjiBezZapisu()
        {
            // OLE DB style connection string aimed at the fixture's port, in the form a host
            // passes in.
            string strAdo = "Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Password=" + BazaDemo.Haslo + ";Initial Catalog=Demo;Data Source=127.0.0.1," + _baza.Serwer.Port + ";";
            // Demo carries no license, so the plugin refuses, and the next check confirms the
            // procedure was not written.
            Assert.StartsWith("Brak licencji na rozwiązanie.", Wykonaj(new ADODB.Connection { ConnectionString = strAdo }));
            using (SqlConnection con = _baza.Otworz())
                Assert.False(Sql.ExistsInDB(Procedura, con));

            // Passing a plain string instead of an ADODB.Connection takes the error message path
            // instead of the license check.
            Assert.StartsWith("Wystąpił błąd", Wykonaj(strAdo));
        }

        /// <summary>
        /// Hands the action the open form and its chBlokada checkbox from inside the modal loop;
        /// ShowDialog returns only once the action's button press has closed the form.
        /// </summary>
        private void Pokaz(SqlConnection con, Action<Form, CheckBox> akcja)
        {
            BlokadaForm frm = new BlokadaForm();
            frm.SetConnection(con);
            using (Pomocnik.ZamknijGdyOtwarte(f => f is BlokadaForm, f => akcja(f, (CheckBox)f.Controls["chBlokada"])))
                frm.ShowDialog();
        }

        [Fact]
        public void BlokadaForm_ZapisujeProcedureIWyzwalacz()
        {
            // Opens the Blokada copy so objects created and dropped here never appear in Demo.
            using (SqlConnection con = _baza.Otworz("Blokada"))
            {
                bool bZaznaczone = true;
                // First showing: the box starts unticked because neither object exists yet;
                // ticking it and pressing button2 creates both the procedure and the trigger.
                Pokaz(con, (f, ch) => { bZaznaczone = ch.Checked; ch.Checked = true; ((Button)f.Controls["button2"]).PerformClick(); });
                Assert.False(bZaznaczone);
                Assert.True(Sql.ExistsInDB(Procedura, con));
                Assert.True(Sql.ExistsInDB(Wyzwalacz, con));

                // Second showing: the box now reflects the existing trigger. Unticking and saving
                // drops the trigger but keeps the procedure, whose stored text in sys_Obiekty now
                // starts with ALTER.
                Pokaz(con, (f, ch) => { bZaznaczone = ch.Checked; ch.Checked = false; ((Button)f.Controls["button2"]).PerformClick(); });
                Assert.True(bZaznaczone);
                Assert.StartsWith("ALTER PROCEDURE", (string)Sql.GetValueFromQuery("select tekst from sys_Obiekty where name = '" + Procedura + "'", con));
                Assert.False(Sql.ExistsInDB(Wyzwalacz, con));

                // With the box ticked, button1 still leaves no trigger, so it closes without
                // saving.
                Pokaz(con, (f, ch) => { ch.Checked = true; ((Button)f.Controls["button1"]).PerformClick(); });
                Assert.False(Sql.ExistsInDB(Wyzwalacz, con));
            }
        }
    }
}
