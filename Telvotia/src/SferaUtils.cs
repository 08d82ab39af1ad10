/*
 * Creates a GT object, loads the given XML configuration into it and starts it, returning the
 * result cast to Subiekt, or null after logging any failure.
 */
using System;
using System.Windows.Forms;

namespace Telvotia
{
    public class SferaUtils
    {
        public static InsERT.Subiekt UruchomSubiekta(string xmlPath)
        {
            try
            {
                InsERT.GT g = new InsERT.GTClass();
                g.Produkt = InsERT.ProduktEnum.gtaProduktSubiekt;
                // The same path is set as the configuration and also passed to Wczytaj.
                g.Konfiguracja = xmlPath;
                g.Wczytaj(xmlPath);
                return (InsERT.Subiekt)g.Uruchom(0, 0);
            }
            catch(Exception fromGen)
            {
                
                TworLog.getInstance().LogError("błąd uruchomienia Subiekta " + fromGen.Message);
                return null;
            }
        }


    }
}
