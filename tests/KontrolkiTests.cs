/*
 * Checks how the library's controls store and restore values, without a database. It covers combos
 * filled from text, check lists saved as comma-separated values, dates saved as yyyyMMdd text, a
 * grid combo column, the about box and the log file. The class has no Collection attribute, so it
 * gets no fixture; parallel runs are turned off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvotia;
using Telvotia.Controls;
using Telvotia.Forms;
using Telvotia.Grid;
using Xunit;

namespace Tests
{
    public class KontrolkiTests
    {
        [Fact]
        public void FillWithStr_DzieliPary_AOstatniaWartoscKonczyListe()
        {
            TworListComboBox cb = new TworListComboBox();
            // '#' separates alternating captions and values, so this gives two items whose values
            // are the strings "1" and "2".
            cb.FillWithStr("Jeden#1#Dwa#2");
            Assert.Equal(new[] { "Jeden", "Dwa" }, cb.Items.Cast<ControlItem>().Select(i => i.Caption));
            Assert.Equal(new object[] { "1", "2" }, cb.Items.Cast<ControlItem>().Select(i => i.Value));
        }

        [Fact]
        public void SignCombobox_Fill_DajeZnaki()
        {
            TworSignCombobox cb = new TworSignCombobox();
            cb.Fill();
            // Fill yields seven comparison operators with none selected, so the current value is
            // null.
            Assert.Equal(new object[] { "%", "<=", "<", ">", "=", ">=", ">= <=" }, cb.Items.Cast<ControlItem>().Select(i => i.Value));
            Assert.Null(cb.GetCurrentVal());
        }

        [Fact]
        public void Combobox_SelectValue_ZnajdujeLubWybieraPierwszy()
        {
            TworCombobox cb = new TworCombobox();
            cb.AddItem("a", 1);
            cb.AddItem("b", 2);
            // SetCurrentVal(2) matches the int value. SelectValue("2") with a string finds no
            // equal value and falls back to index 0.
            cb.SetCurrentVal(2);
            Assert.Equal(2, cb.GetCurrentVal());
            cb.SelectValue("2");
            Assert.Equal(0, cb.SelectedIndex);
        }

        [Fact]
        public void CheckListBox_WartoscZapisanaIPrzywroconaNaNowejLiscie()
        {
            TworCheckListBox lb = NowaLista();
            lb.SetItemChecked(1, true);
            lb.SetItemChecked(3, true);
            // Items 1 and 3 carry the values 3 and 7, which are joined as "3,7".
            object val = lb.GetCurrentVal();
            Assert.Equal("3,7", val);

            TworCheckListBox nowa = NowaLista();
            nowa.SetItemChecked(0, true);
            // SetCurrentVal replaces the checked state, so index 0 is cleared. The "37" item stays
            // unticked, so values are matched whole and not as substrings.
            nowa.SetCurrentVal(val);
            Assert.Equal(new[] { 1, 3 }, nowa.CheckedIndices.Cast<int>());
        }

        private static TworCheckListBox NowaLista()
        {
            TworCheckListBox lb = new TworCheckListBox();
            lb.AddItem("a", 2);
            lb.AddItem("b", 3);
            lb.AddItem("c", "37");
            lb.AddItem("d", 7);
            return lb;
        }

        [Fact]
        public void Daty_WartoscJakoTekstPrzywracanaPrzezSetCurrentVal()
        {
            // TworDate is looked up by name in the library's assembly and created by reflection;
            // both controls are later read as DateTimePicker.
            TworControl[] daty = { new TworDateTimePicker(), (TworControl)Activator.CreateInstance(typeof(TworControl).Assembly.GetType("Telvotia.Controls.TworDate")) };
            foreach (TworControl d in daty)
            {
                // 31 January 2024 is stored as "20240131".
                d.SetCurrentVal(new DateTime(2024, 1, 31));
                object val = d.GetCurrentVal();
                Assert.Equal("20240131", val);
                // Null and then another date overwrite the control, so the final check proves that
                // the string alone restores 2024-01-31.
                d.SetCurrentVal(null);
                d.SetCurrentVal(new DateTime(2020, 5, 5));
                d.SetCurrentVal(val);
                Assert.Equal(new DateTime(2024, 1, 31), ((DateTimePicker)d).Value);
            }
        }

        [Fact]
        public void KolumnaCombo_WartoscBiezacegoWiersza()
        {
            using (Form f = new Form())
            {
                DataGridView grid = new DataGridView();
                f.Controls.Add(grid);
                grid.Columns.Add("opis", "Opis");
                TworDataGridViewComboBoxColumn kol = new TworDataGridViewComboBoxColumn();
                grid.Columns.Add(kol);
                kol.AddItem("a", 1);
                kol.AddItem("b", 2);
                kol.AddItem("c", 3);
                grid.Rows.Add(2);
                f.Show();
                // The combo column sits at index 1, so this selects the second row's combo cell;
                // SelectValue and GetCurrentVal act on that current row.
                grid.CurrentCell = grid.Rows[1].Cells[1];
                kol.SelectValue(3);
                Assert.Equal(3, kol.GetCurrentVal());
            }
        }

        [Fact]
        public void ShowCredits_PokazujeNazweIWersje()
        {
            TworApplication.getInstance().SetName("TestCredits");
            TworApplication.getInstance().SetVersion("1.23");
            string strTytul = null, strWersja = null;
            // The about box title is the application name plus " - informacje", and its version
            // label shows the value given to SetVersion.
            using (Pomocnik.ZamknijGdyOtwarte(f => f is OProgramieForm, f => { strTytul = f.Text; strWersja = ((OProgramieForm)f).lblWersja.Text; f.Close(); }))
                Utils.ShowCredits();
            Assert.Equal("TestCredits - informacje", strTytul);
            Assert.Equal("1.23", strWersja);
        }

        [Fact]
        public void TworLog_PoziomyIPlikObokBiblioteki()
        {
            // The log file sits beside the library's assembly, not beside the test assembly.
            string strPlik = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TworLog).Assembly.CodeBase).LocalPath), "TelvotiaLog.txt");
            TworLog log = TworLog.getInstance();
            // Closing first releases the file so it can be deleted and started fresh.
            log.CloseLog();
            File.Delete(strPlik);
            log.SetLogLevel(TworLog.LOG_ERROR);
            // At error level the info line is dropped; at info level it is written. Closing before
            // the read flushes the file, and the level is then reset for the other tests.
            log.LogInfo("info-ukryte");
            log.SetLogLevel(TworLog.LOG_INFO);
            log.LogInfo("info-widoczne");
            log.CloseLog();
            log.SetLogLevel(TworLog.LOG_ERROR);
            string strTekst = File.ReadAllText(strPlik);
            Assert.DoesNotContain("info-ukryte", strTekst);
            Assert.Contains("info-widoczne", strTekst);
        }
    }
}
