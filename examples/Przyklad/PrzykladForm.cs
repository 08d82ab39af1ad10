using System;
using System.Drawing;
using System.Windows.Forms;
using Telvotia.Controls;
using Telvotia.Forms;
using Telvotia.Grid;

namespace Przyklad
{
    /// <summary>
    /// okno przykładu: kontrolki i grid zapamiętywane w rejestrze, grid filtrowany numerem dokumentu
    /// </summary>
    public class PrzykladForm : TworForm
    {
        public TworTextBox txtNumer = new TworTextBox();
        public MagazynComboBox cbMagazyn = new MagazynComboBox();
        public TworCheckListBox lbTypy = new TworCheckListBox();
        public TworGrid gridDokumenty = new TworGrid();
        private Button btnOdswiez = new Button();

        public PrzykladForm()
            : base("PrzykladForm")
        {
            Text = "Przykład";
            ClientSize = new Size(480, 320);
            // Lets OnKeyDown see keys typed in any child control before that control does.
            KeyPreview = true;
            txtNumer.Location = new Point(12, 12);
            cbMagazyn.Location = new Point(170, 12);
            cbMagazyn.Width = 180;
            btnOdswiez.Location = new Point(370, 10);
            btnOdswiez.Text = "Odśwież";
            btnOdswiez.Click += delegate { Odswiez(); };
            lbTypy.Location = new Point(12, 45);
            lbTypy.Size = new Size(150, 60);
            gridDokumenty.Location = new Point(12, 115);
            gridDokumenty.Size = new Size(456, 193);
            Controls.AddRange(new Control[] { txtNumer, cbMagazyn, btnOdswiez, lbTypy, gridDokumenty });

            AddToControlsHashtable(txtNumer, "txtNumer");
            AddToControlsHashtable(cbMagazyn, "cbMagazyn");
            AddToControlsHashtable(lbTypy, "lbTypy");
            AddToGridsHashtable(gridDokumenty, "gridDokumenty");
            gridDokumenty.SetQuery("select dok_NrPelny, dok_DataWyst, dok_WartBrutto from dok__Dokument where dok_NrPelny like concat(#NUMER#, '%') order by dok_Id");
            // #NUMER# becomes @p0 holding the text of txtNumer, so typing "FS" lists the numbers
            // that start with FS.
            gridDokumenty.AddToControlsHashtable(txtNumer, "#NUMER#");
            Load += new EventHandler(PrzykladForm_Load);
        }

        private void PrzykladForm_Load(object sender, EventArgs e)
        {
            cbMagazyn.SetConnection(_sqlConn);
            cbMagazyn.Fill();
            lbTypy.AddItem("WZ", 11);
            lbTypy.AddItem("FS", 2);
            LoadData();
            // The grid has columns only once this first refresh sets its DataSource.
            Odswiez();
            LateLoadData();
        }

        private void Odswiez()
        {
            gridDokumenty.RefreshGrid(_sqlConn);
            // This runs after every refresh, because the new DataTable regenerates the columns and
            // drops the format.
            gridDokumenty.SetCurrencyColumn("dok_WartBrutto");
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            ProcessKeyDown(e);
            base.OnKeyDown(e);
        }
    }
}
