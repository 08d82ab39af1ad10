/*
 * Entry point that the host calls through IZestawienieWlasne. Its properties give the name, the
 * description and the program code. Wykonaj opens a connection from the host data, checks the
 * licence and the user's personnel id, and only then shows BlokadaForm on that connection. Any
 * exception is shown in a message box, and the connection is closed on every exit.
 */
using System;
using System.Runtime.InteropServices;
using ZestManLib;
using System.Data.SqlClient;
using Telvotia.DBUtils;
using InsERT;
using System.Windows.Forms;
using Telvotia;

namespace BlokadaWZ
{
    /// <summary>
    /// Exposed to COM with an auto-dual class interface, so the host can bind to its members.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class BlokadaWZ : IZestawienieWlasne
    {
        public string Nazwa
        {
            get { return "Blokada WZ na podstawie kontroli płatności"; }
        }

        public string Opis
        {
            get { return "Blokada WZ na podstawie kontroli płatności"; }
        }

        public int Programy
        {
            get { return 1; }
        }

        public void Wykonaj(IZestawienieComDane pZestawienieComDane)
        {
            SqlConnection con = null;
            try
            {
                object objGT = null;
                // objGT is passed by reference and is not read after this call.
                con = Telvotia.DBUtils.Sql.PrepareConnection(pZestawienieComDane, true, ProduktEnum.gtaProduktSubiekt, ref objGT);

                bool iLic = Telvotia.DBUtils.Sql.SprawdzPoprawnoscPodmiotu(con, "", DateTime.Parse("2000-01-01"));
                if (!iLic)
                {
                    Utils.ShowInfo("Brak licencji na rozwiązanie.\nSkontaktuj się z firmą TELVOTIA\nbiuro@telvotia.example");
                    return;
                }

                int admin = Telvotia.DBUtils.Sql.IdPersoneluFromIdentyfikator(con, pZestawienieComDane.PersonelIdentyfikator);
                // Only a personnel id of 1 or less may continue; any other user gets the message,
                // and the form is not shown.
                if (admin > 1)
                {
                    Utils.ShowInfo("Brak dostępu.\nModuł może byc uruchamiany tylko przez administratora systemu.");
                    return;
                }
                BlokadaForm frm = new BlokadaForm();
                // This must come before ShowDialog, since the form's Load handler uses the
                // connection at once.
                frm.SetConnection(con);
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception e)
            {
                MessageBox.Show("Wystąpił błąd: " + e.Message);
            }
            finally
            {
                // połączenie zbudowane dla tego uruchomienia jest zamykane przy każdym wyjściu
                if (con != null)
                    con.Close();
            }
        }
    }
}
