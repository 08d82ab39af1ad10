using System;
using System.Windows.Forms;
using Telvotia;
using Telvotia.Forms;

namespace Przyklad
{
    /// <summary>
    /// przykład użycia biblioteki: logowanie do bazy i okno, które pamięta swoje ustawienia
    /// parametr "E" - puste okno logowania, "F" - wypełnione z rejestru, bez parametru logowanie automatyczne
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            TworApplication.getInstance().SetName("Przyklad");
            TworApplication.getInstance().SetVersion("1.0");
            Application.Run(new Logowanie("Przykład - logowanie", new PrzykladForm(), args));
        }
    }
}
