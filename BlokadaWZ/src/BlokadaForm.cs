/*
 * Lets a user switch on or off a database trigger that rejects inserts and updates of certain
 * dok__Dokument rows when the payer's payment limits are exceeded. On load the form writes the
 * stored procedure that does the limit check and ticks the checkbox if the trigger already exists.
 * Pressing OK then creates or replaces the trigger when the box is ticked, or drops it when it is
 * not. The connection _sqlConn comes from the base form and must be set before the form is shown,
 * because Load uses it at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvotia.Forms;
using Telvotia.DBUtils;


namespace BlokadaWZ
{
    public partial class BlokadaForm : TworForm
    {
        /// <summary>
        /// Trigger text. It acts only when the row has dok_Typ 11 and a null dok_DoDokId. It passes
        /// the payer, id, issue date and gross value to twor_spSub_KontrolaPlatnika, and if the
        /// answer is 0 it raises an error and rolls back, so the save fails. It calls the procedure
        /// by name, so the procedure must exist first.
        /// </summary>
        public string m_strTriger =
        @"CREATE TRIGGER [dbo].[tr_DokDokument_WZKI_KontrolaPlatnosci] ON [dbo].[dok__Dokument] FOR INSERT, UPDATE
AS
	DECLARE @KH_ID AS INT
	DECLARE @ID AS INT
	DECLARE @DOK_TYP AS INT
	DECLARE @DO_ZAPLATY AS MONEY
	DECLARE @DATA_WYST AS DATETIME
	DECLARE @DO_DOKID AS INT
	
	SELECT @KH_ID = dok_PlatnikId,@ID = dok_Id,@DOK_TYP= dok_Typ, @DO_DOKID = dok_DoDokId,@DO_ZAPLATY = dok_WartBrutto, @DATA_WYST = dok_DataWyst from inserted
	
	if (@DOK_TYP = 11 AND @DO_DOKID is NULL)
	BEGIN
		DECLARE @ZEZWALAJ AS BIT
		exec twor_spSub_KontrolaPlatnika @kh_Id, @Id, @Data_Wyst, @Do_Zaplaty, @ZEZWALAJ OUT
	
		IF (@ZEZWALAJ = 0)
		BEGIN
			RAISERROR ('Dodawanie WZ-tek jest zablokowane', 16, 1)
			ROLLBACK TRANSACTION
		END
	END

";
        public string m_strStoredProcedure =
        @"CREATE PROCEDURE [dbo].[twor_spSub_KontrolaPlatnika]
@kh_Id	int,   
@dok_Id			int,	   
@dok_DataWyst		datetime,   
@dok_KwDoZaplaty	money,   
@ZEZWALAJ bit output    
AS    
DECLARE @LiczbaDokKred int  --liczba dokumentów kredytowanych   
DECLARE @WartoscDokKred money -- wartosc kredytowanego dokumentu   
DECLARE @WartoscKredytu money -- wartosc calego kredytu   
DECLARE @LiczbaDniSp 	int-- liczba dni spoznienia   
DECLARE @kh_MaxDokKred int    
DECLARE @kh_MaxWartDokKred money    
DECLARE @kh_MaxWartKred money    
DECLARE @kh_MaxDniSp int    
DECLARE @kh_Zezwalaj bit    
declare @wartosc_naleznosci money   
select @LiczbaDokKred = isnull(count(*), 0),   
@wartosc_naleznosci = isnull(sum(nzf_WartoscWaluta), 0),   
@LiczbaDniSp = isnull(max(dbo.fnDniSpoznienia(nzf_TerminPlatnosci, @dok_DataWyst)), 0)   
from nz__Finanse   
where nzf_IdObiektu = @kh_Id and nzf_TypObiektu = 1 and nzf_Typ = 39   
and nzf_WartoscWaluta<>0 and (nzf_IdDokumentAuto is null or nzf_IdDokumentAuto != @dok_Id)   
declare @wartosc_zobowiazan money   
select @wartosc_zobowiazan = isnull(sum(nzf_WartoscWaluta), 0)   
from nz__Finanse   
where nzf_IdObiektu = @kh_Id and nzf_TypObiektu = 1 and nzf_Typ = 40   
and nzf_WartoscWaluta<>0    
set @WartoscDokKred = isnull(@dok_KwDoZaplaty, 0)   
set @WartoscKredytu = isnull(@wartosc_naleznosci + @WartoscDokKred - @wartosc_zobowiazan, 0)   
DECLARE @WartoscNiesplaconychWZ money  
DECLARE @IloscNiesplaconychWZ int  
select @IloscNiesplaconychWZ = isNUll(count(*),0),@WartoscNiesplaconychWZ = IsNull(sum(dok_KwWartosc),0) from dok__Dokument  
where dok_DoDokId is null and dok_Typ = 11 and  
dok_PlatnikId = @kh_Id	and dok_Id <> @dok_Id  
SET @WartoscKredytu = @WartoscKredytu + @WartoscNiesplaconychWZ  
SET @LiczbaDokKred = @LiczbaDokKred + @IloscNiesplaconychWZ  
select @kh_MaxDokKred=kh_MaxDokKred, @kh_MaxWartDokKred=kh_MaxWartDokKred,    
@kh_MaxWartKred=kh_MaxWartKred, @kh_MaxDniSp=kh_MaxDniSp,@kh_Zezwalaj = kh_PlatOdroczone   
from kh__kontrahent where kh_Id = @kh_Id   
If ((@kh_MaxDokKred <= @LiczbaDokKred AND @kh_MaxDokKred > 0)   
OR (@WartoscDokKred > @kh_MaxWartDokKred AND @kh_MaxWartDokKred > 0)   
OR (@WartoscKredytu > @kh_MaxWartKred AND @kh_MaxWartKred > 0)   
OR (@LiczbaDniSp > @kh_MaxDniSp AND @kh_MaxDniSp > 0)   
OR (@kh_Zezwalaj = 0) )   
SET @ZEZWALAJ = 0   
Else    
SET @ZEZWALAJ = 1		 ";
        public BlokadaForm()
        {
            InitializeComponent();
        }

        private void BlokadaForm_Load(object sender, EventArgs e)
        {
            // The procedure is written on every opening, before the trigger check and even if the
            // user later cancels, so it is in place before OK can create the trigger that calls
            // it.
            Telvotia.DBUtils.Sql.UpdateObjectInDB("twor_spSub_KontrolaPlatnika", m_strStoredProcedure, _sqlConn);
            // The checkbox mirrors whether the trigger exists now, so OK with no change keeps the
            // current state.
            if (Telvotia.DBUtils.Sql.ExistsInDB("tr_DokDokument_WZKI_KontrolaPlatnosci", _sqlConn))
                chBlokada.Checked = true;
            else
                chBlokada.Checked = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // A ticked box creates or replaces the trigger from m_strTriger, and an unticked box
            // drops it with the DROP statement given here.
            if (chBlokada.Checked)
                Telvotia.DBUtils.Sql.UpdateObjectInDB("tr_DokDokument_WZKI_KontrolaPlatnosci", m_strTriger, _sqlConn);
            else
                Telvotia.DBUtils.Sql.DeleteObjectInDB("tr_DokDokument_WZKI_KontrolaPlatnosci", "DROP TRIGGER tr_DokDokument_WZKI_KontrolaPlatnosci", _sqlConn);
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Cancel only closes the form; the procedure written in Load stays in the database.
            Close();
        }
    }
}
