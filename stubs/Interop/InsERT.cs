// Stand-in for the host ERP's automation object (GT), which starts the ERP program itself. The
// program is not rebuilt here: Uruchom only checks that the settings name a product, server and
// base (or a configuration file was read) and hands back a Subiekt object that the code can hold.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace InsERT
{
    public enum ProduktEnum
    {
        gtaProduktSubiekt = 1
    }

    public enum AutentykacjaEnum
    {
        gtaAutentykacjaWindows = 0,
        gtaAutentykacjaMieszana = 1
    }

    [ComImport, Guid("5B6A1E2C-7C1D-4C55-9E2A-0B6C2A4F0001"), CoClass(typeof(GTClass))]
    public interface GT
    {
        AutentykacjaEnum Autentykacja { get; set; }
        string Baza { get; set; }
        ProduktEnum Produkt { get; set; }
        string Serwer { get; set; }
        string Uzytkownik { get; set; }
        string UzytkownikHaslo { get; set; }
        string Konfiguracja { get; set; }
        void Wczytaj(string strPlik);
        object Uruchom(int iTryb, int iOpcje);
    }

    public class GTClass : GT
    {
        public AutentykacjaEnum Autentykacja { get; set; }
        public string Baza { get; set; }
        public ProduktEnum Produkt { get; set; }
        public string Serwer { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Konfiguracja { get; set; }
        private bool _bWczytano;

        public void Wczytaj(string strPlik)
        {
            // The configuration file must exist and be readable, as the real object would need.
            File.ReadAllText(strPlik);
            _bWczytano = true;
        }

        public object Uruchom(int iTryb, int iOpcje)
        {
            if (Produkt != ProduktEnum.gtaProduktSubiekt)
                throw new InvalidOperationException("Nieznany produkt");
            if (!_bWczytano && (String.IsNullOrEmpty(Serwer) || String.IsNullOrEmpty(Baza)))
                throw new InvalidOperationException("Brak serwera lub bazy");
            return new Subiekt();
        }
    }

    // The started ERP program; nothing here calls its members.
    public class Subiekt
    {
    }
}
