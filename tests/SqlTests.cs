/*
 * Checks the static Sql helpers and the database-bound controls against the fixture's Demo copy.
 * The helpers report failure through return values (null, false or -1) instead of exceptions,
 * which the tests trigger with missing tables or a wrong password. Some tests change shared state:
 * they create objects, advance the identifier counter and write registry values. These tests
 * therefore assert relations or clean up first, and do not depend on exact starting values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Telvotia;
using Telvotia.Controls;
using Telvotia.DBUtils;
using Telvotia.Grid;
using Xunit;

namespace Tests
{
    [Collection("Baza")]
    public class SqlTests
    {
        private readonly BazaDemo _baza;

        public SqlTests(BazaDemo baza)
        {
            _baza = baza;
        }

        [Fact]
        public void GetValueFromQuery_PierwszaKomorkaLubNull()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                // Returns the first cell of the first row; a query with no rows returns null.
                Assert.Equal("Magazyn główny", Sql.GetValueFromQuery("select mag_Nazwa from sl_Magazyn where mag_Id = 1", con));
                Assert.Null(Sql.GetValueFromQuery("select mag_Nazwa from sl_Magazyn where mag_Id = 99", con));
            }
        }

        [Fact]
        public void TableFromQuery_WierszeLubNullPrzyBledzie()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                DataTable dt = Sql.TableFromQuery("select uz_Id, uz_Identyfikator from pd_Uzytkownik order by uz_Id", con);
                Assert.Equal(new object[] { 1, 2 }, dt.Rows.Cast<DataRow>().Select(r => r["uz_Id"]));
                // A missing table returns null instead of throwing.
                Assert.Null(Sql.TableFromQuery("select * from brak_tabeli", con));
            }
        }

        [Fact]
        public void ExecuteCommand_PrawdaLubFalszPrzyBlednymSql()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                // The update assigns each name to itself, so it succeeds without changing data;
                // the failed update leaves the count at 2.
                Assert.True(Sql.ExecuteCommand("update sl_Kategoria set kat_Nazwa = kat_Nazwa where kat_Id = 1", con));
                Assert.False(Sql.ExecuteCommand("update brak_tabeli set x = 1", con));
                Assert.Equal(2, Sql.GetValueFromQuery("select count(*) from sl_Kategoria", con));
            }
        }

        [Fact]
        public void ObiektyWBazie_ProceduraTworzonaZmienianaUsuwana()
        {
            const string strProc = "CREATE PROCEDURE [dbo].[twor_spTest] AS select 1";
            using (SqlConnection con = _baza.Otworz())
            {
                Assert.True(Sql.ExistsInDB("sl_Magazyn", con));
                Assert.False(Sql.ExistsInDB("twor_spTest", con));
                // Creation succeeds only while the object is absent, so repeating the same call
                // returns false.
                Assert.True(Sql.AddObjectToDB("twor_spTest", strProc, con));
                Assert.True(Sql.ExistsInDB("twor_spTest", con));
                Assert.False(Sql.AddObjectToDB("twor_spTest", strProc, con));

                // The update stores the new body as ALTER, and the text recorded in sys_Obiekty
                // shows that ALTER with select 2.
                Sql.UpdateObjectInDB("twor_spTest", strProc.Replace("select 1", "select 2"), con);
                Assert.Equal("ALTER PROCEDURE [dbo].[twor_spTest] AS select 2", Sql.GetValueFromQuery("select tekst from sys_Obiekty where name = 'twor_spTest'", con));

                // After the drop, the name no longer appears, so a later run can create it again.
                Sql.DeleteObjectInDB("twor_spTest", "DROP PROCEDURE twor_spTest", con);
                Assert.False(Sql.ExistsInDB("twor_spTest", con));
            }
        }

        [Fact]
        public void GetIdentyfikator_KolejneIdentyfikatory()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                // Each call advances the counter, so a first value of 5 would be followed by 6;
                // only that step is checked, because the start depends on earlier runs.
                int iPierwszy = Sql.GetIdentyfikator("dok__Dokument", con);
                Assert.True(iPierwszy > 0);
                Assert.Equal(iPierwszy + 1, Sql.GetIdentyfikator("dok__Dokument", con));
            }
        }

        [Fact]
        public void IdPersoneluFromIdentyfikator_ZnajdujeLubMinusJeden()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                // A known login name gives its user id; an unknown one gives -1.
                Assert.Equal(2, Sql.IdPersoneluFromIdentyfikator(con, "Kasia"));
                Assert.Equal(-1, Sql.IdPersoneluFromIdentyfikator(con, "Nieznany"));
            }
        }

        [Fact]
        public void SprawdzPoprawnoscPodmiotu_OdmawiaDemoIBazieBezFirmy()
        {
            // Both the demo database and the database with no company row are refused for the same
            // empty key and date.
            using (SqlConnection con = _baza.Otworz())
                Assert.False(Sql.SprawdzPoprawnoscPodmiotu(con, "", DateTime.Parse("2000-01-01")));
            using (SqlConnection con = _baza.Otworz("Pusta"))
                Assert.False(Sql.SprawdzPoprawnoscPodmiotu(con, "", DateTime.Parse("2000-01-01")));
        }

        [Fact]
        public void PrepareConnectionFromADO_OtwartePolaczenieLubNull()
        {
            // {0} takes the password, so one template gives both a good and a wrong connection
            // string.
            string strAdo = "Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Password={0};Initial Catalog=Demo;Data Source=127.0.0.1," + _baza.Serwer.Port + ";";
            using (SqlConnection con = Sql.PrepareConnectionFromADO(new ADODB.Connection { ConnectionString = string.Format(strAdo, BazaDemo.Haslo) }))
                Assert.Equal(ConnectionState.Open, con.State);
            // A wrong password returns null instead of throwing.
            Assert.Null(Sql.PrepareConnectionFromADO(new ADODB.Connection { ConnectionString = string.Format(strAdo, "zle") }));
        }

        [Fact]
        public void KombiDB_WypelnioneZPozycjamiDowolnaBrak()
        {
            using (SqlConnection con = _baza.Otworz())
            {
                CechaKhComboBox cecha = new CechaKhComboBox();
                cecha.SetConnection(con);
                cecha.Fill();
                // The "(dowolna)" entry (-1) and the "(brak)" entry (0) come first, and the
                // database rows follow in caption order, so Eksport (2) comes before Stały klient
                // (1).
                Assert.Equal(new[] { "(dowolna)", "(brak)", "Eksport", "Stały klient" }, cecha.Items.Cast<ControlItem>().Select(i => i.Caption));
                Assert.Equal(new object[] { -1, 0, 2, 1 }, cecha.Items.Cast<ControlItem>().Select(i => i.Value));

                MagazynComboBox magazyn = new MagazynComboBox();
                magazyn.SetConnection(con);
                // FillBezDowolnego lists only the warehouses, in name order, with neither special
                // entry.
                magazyn.FillBezDowolnego();
                Assert.Equal(new[] { "Hurtownia", "Magazyn główny" }, magazyn.Items.Cast<ControlItem>().Select(i => i.Caption));

                FlagaComboBox flaga = new FlagaComboBox();
                flaga.SetConnection(con);
                // The flag kind must be set before Fill, which then adds kind 2's single flag
                // after the two special entries.
                flaga.SetRodzajFlagi(2);
                flaga.Fill();
                Assert.Equal(new[] { "(dowolna)", "(brak)", "Pilne" }, flaga.Items.Cast<ControlItem>().Select(i => i.Caption));
            }
        }

        [Fact]
        public void TworGrid_ZapytanieZWartosciaKontrolkiIKolumnaWalutowa()
        {
            using (SqlConnection con = _baza.Otworz())
            using (Form f = new Form())
            {
                TworGrid grid = new TworGrid();
                f.Controls.Add(grid);
                TworTextBox tb = new TworTextBox();
                tb.Text = "1";
                // #PLATNIK# in the query is replaced by this box's text, so the query selects
                // payer 1's WZ documents, of which there is exactly one.
                grid.AddToControlsHashtable(tb, "#PLATNIK#");
                grid.SetQuery("select dok_NrPelny, dok_WartBrutto from dok__Dokument where dok_PlatnikId = #PLATNIK# and dok_Typ = 11");
                grid.RefreshGrid(con);
                DataTable dt = (DataTable)grid.DataSource;
                Assert.Equal("WZ 1/2026", dt.Rows.Cast<DataRow>().Single()["dok_NrPelny"]);
                grid.SetCurrencyColumn("dok_WartBrutto");
                // Marking the column as currency gives it the n2 format.
                Assert.Equal("n2", grid.Columns["dok_WartBrutto"].DefaultCellStyle.Format);

                TworTextBox numer = new TworTextBox();
                // The quote in the value does not break the query: it runs, finds no number
                // starting with WZ', and the table is empty instead of null.
                numer.Text = "WZ'";
                grid.AddToControlsHashtable(numer, "#NUMER#");
                grid.SetQuery("select dok_NrPelny from dok__Dokument where dok_PlatnikId = #PLATNIK# and dok_NrPelny like concat(#NUMER#, '%')");
                grid.RefreshGrid(con);
                Assert.Empty(((DataTable)grid.DataSource).Rows);

                // Removes any earlier key, without throwing if it is absent, so the width read
                // back can only come from this save.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Telvotia\\TestGrid", false);
                grid.setKeyName("Telvotia\\TestGrid");
                grid.Columns["dok_NrPelny"].Width = 123;
                // Each column width is saved as a value named after its column.
                grid.SaveColumnsWidth();
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\Telvotia\\TestGrid"))
                    Assert.Equal(123, k.GetValue("dok_NrPelny"));
            }
        }

        [Fact]
        public void Sfera_UruchomienieObiektuSystemu()
        {
            // The connection is passed unopened; only the type of the returned object is checked.
            object obj = Sql.GetSferaObjFromConnection(new SqlConnection(_baza.Polaczenie()), InsERT.ProduktEnum.gtaProduktSubiekt);
            Assert.IsType<InsERT.Subiekt>(obj);

            // An existing temp file path yields the object, while the same path after deletion
            // yields null.
            string strXml = Path.GetTempFileName();
            Assert.IsType<InsERT.Subiekt>(SferaUtils.UruchomSubiekta(strXml));
            File.Delete(strXml);
            Assert.Null(SferaUtils.UruchomSubiekta(strXml));
        }
    }
}
