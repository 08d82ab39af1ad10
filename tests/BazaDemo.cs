using System;
using System.Data.SqlClient;
using System.IO;
using SerwerSql;
using Xunit;

namespace Tests
{
    // Starts the SQL Server stand-in on a free loopback port, on fresh copies of the demo database
    // (Demo, and Blokada for the form's tests) and on a database with no company row, and stops
    // it after the tests.
    public class BazaDemo : IDisposable
    {
        public const string Haslo = "Test.Haslo1";
        public readonly SerwerTds Serwer;
        private readonly string _strFolder = Path.Combine(Path.GetTempPath(), "BazaDemo-" + Guid.NewGuid().ToString("N"));

        public BazaDemo()
        {
            string strKatalog = Path.GetDirectoryName(new Uri(typeof(BazaDemo).Assembly.CodeBase).LocalPath);
            Serwer = new SerwerTds(0, _strFolder, "sa", Haslo);
            Serwer.UtworzBaze("Demo", Path.Combine(strKatalog, "demo.sql"));
            Serwer.UtworzBaze("Blokada", Path.Combine(strKatalog, "demo.sql"));
            string strPusta = Path.Combine(_strFolder, "pusta.sql");
            File.WriteAllText(strPusta, "CREATE TABLE adr__Ewid (adr_TypAdresu int, adr_NIP varchar(20));");
            Serwer.UtworzBaze("Pusta", strPusta);
            Serwer.Start();
        }

        public string Polaczenie(string strBaza = "Demo", string strHaslo = Haslo)
        {
            return "user id=sa;password=" + strHaslo + ";data source=127.0.0.1," + Serwer.Port + ";initial catalog=" + strBaza + ";";
        }

        public SqlConnection Otworz(string strBaza = "Demo")
        {
            SqlConnection con = new SqlConnection(Polaczenie(strBaza));
            con.Open();
            return con;
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            Serwer.Stop();
            try { Directory.Delete(_strFolder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Baza")]
    public class KolekcjaBazy : ICollectionFixture<BazaDemo>
    {
    }
}
