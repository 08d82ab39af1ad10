// Starts the SQL Server stand-in (see SerwerTds.cs) on loopback:
//   mono SqlServer.exe [--port 14330] [--dane dane] [--login sa] [--haslo Demo.2026] [--baza Demo] [--skrypt demo.sql]
// The database named by --baza is created in the data folder from the script when it is not there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SerwerSql
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Dictionary<string, string> ustawienia = new Dictionary<string, string> {
                { "--port", "14330" }, { "--dane", "dane" }, { "--login", "sa" }, { "--haslo", "Demo.2026" },
                { "--baza", "Demo" }, { "--skrypt", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demo.sql") } };
            for (int i = 0; i + 1 < args.Length; i += 2)
                ustawienia[args[i]] = args[i + 1];
            SerwerTds serwer = new SerwerTds(int.Parse(ustawienia["--port"]), ustawienia["--dane"], ustawienia["--login"], ustawienia["--haslo"]);
            serwer.UtworzBaze(ustawienia["--baza"], ustawienia["--skrypt"]);
            serwer.Start();
            Console.WriteLine("Serwer SQL (zastępczy) nasłuchuje na 127.0.0.1," + serwer.Port + ", baza " + ustawienia["--baza"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
