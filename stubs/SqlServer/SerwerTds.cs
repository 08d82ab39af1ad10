// Stand-in for Microsoft SQL Server, which cannot be had on these machines: a TDS 7.4 server on
// loopback that System.Data.SqlClient connects to, handing the SQL over to SQLite (Mono.Data.Sqlite).
// It serves only what this code sends: PRELOGIN without encryption, LOGIN7 with one SQL login
// (integrated security is not served), SQL batches, RPC of sp_executesql with parameters and of a
// stored procedure by name, result sets typed from the declared column types (or from the values,
// where no type is declared), row counts, and errors as ERROR tokens; SQL Server's CONCAT is added.
// CREATE and ALTER of PROCEDURE and TRIGGER, and their DROP, are kept with their text in
// sys_Obiekty, which the view sysobjects shows beside the tables; the stored T-SQL bodies are not
// executed, as running them would outgrow all their callers. spIdentyfikator, the host database's
// id generator, is built in. Left out: TLS, MARS, transactions, attention beyond a plain answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SerwerSql
{
    public class SerwerTds
    {
        private readonly TcpListener _listener;
        private readonly string _strFolder;
        private readonly string _strLogin;
        private readonly string _strHaslo;
        private readonly List<TcpClient> _klienci = new List<TcpClient>();
        private Thread _watek;

        public SerwerTds(int iPort, string strFolder, string strLogin, string strHaslo)
        {
            _listener = new TcpListener(IPAddress.Loopback, iPort);
            _strFolder = strFolder;
            _strLogin = strLogin;
            _strHaslo = strHaslo;
            Directory.CreateDirectory(strFolder);
            SqliteFunction.RegisterFunction(typeof(Concat));
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Creates the database file from the script when it is not there yet, with the tables
        /// that the server keeps its objects and identifiers in.
        /// </summary>
        public void UtworzBaze(string strBaza, string strSkrypt)
        {
            string strPlik = PlikBazy(strBaza);
            if (File.Exists(strPlik))
                return;
            using (SqliteConnection con = new SqliteConnection("Data Source=" + strPlik))
            {
                con.Open();
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = "CREATE TABLE sys_Obiekty (name varchar(128) PRIMARY KEY, xtype varchar(2), tekst text);" +
                    "CREATE TABLE sys_Identyfikatory (nazwa varchar(50) PRIMARY KEY, wartosc int);" +
                    "CREATE VIEW sysobjects AS SELECT name, xtype FROM sys_Obiekty UNION ALL SELECT name, 'U' FROM sqlite_master WHERE type = 'table';" +
                    File.ReadAllText(strSkrypt);
                cmd.ExecuteNonQuery();
            }
        }

        private string PlikBazy(string strBaza)
        {
            return Path.Combine(_strFolder, strBaza + ".db");
        }

        public void Start()
        {
            _listener.Start();
            _watek = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient klient = _listener.AcceptTcpClient();
                        lock (_klienci)
                            _klienci.Add(klient);
                        Thread t = new Thread(() => new Sesja(this, klient).Obsluz());
                        t.IsBackground = true;
                        t.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            _watek.IsBackground = true;
            _watek.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_klienci)
                foreach (TcpClient k in _klienci)
                    k.Close();
        }

        private class BladSql : Exception
        {
            public readonly int Numer;
            public BladSql(int iNumer, string strTekst) : base(strTekst) { Numer = iNumer; }
        }

        // SQL Server's CONCAT, which SQLite 3.40 lacks: its arguments joined as text, NULL as empty.
        [SqliteFunction(Name = "concat", Arguments = -1, FuncType = FunctionType.Scalar)]
        private class Concat : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return string.Concat(args.Select(a => a is DBNull ? "" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        private class Parametr
        {
            public string Nazwa;
            public bool Wyjsciowy;
            public object Wartosc;
        }

        private class Sesja
        {
            // Polish_CI_AS: LCID 0x0415, case-insensitive, code page 1250.
            private static readonly byte[] Kolacja = { 0x15, 0x04, 0xD0, 0x00, 0x00 };
            private static readonly Encoding Kodowanie1250 = Encoding.GetEncoding(1250);
            private readonly SerwerTds _serwer;
            private readonly TcpClient _klient;
            private readonly Stream _strumien;
            private int _iRozmiarPakietu = 4096;
            private SqliteConnection _baza;
            private MemoryStream _bufor;
            private BinaryWriter _w;
            // DONE in a batch, DONEINPROC inside an RPC.
            private byte _tokenDone = 0xFD;

            public Sesja(SerwerTds serwer, TcpClient klient)
            {
                _serwer = serwer;
                _klient = klient;
                _strumien = klient.GetStream();
            }

            public void Obsluz()
            {
                try
                {
                    byte typ;
                    byte[] dane;
                    while ((dane = CzytajKomunikat(out typ)) != null)
                    {
                        NowaOdpowiedz();
                        try
                        {
                            switch (typ)
                            {
                                case 0x12: Prelogin(); break;
                                case 0x10: if (!Login(dane)) { Wyslij(); return; } break;
                                case 0x01: Wsad(dane); break;
                                case 0x03: Rpc(dane); break;
                                case 0x06: Done(0xFD, 0x20, 0, 0); break;
                                default: throw new BladSql(50000, "Nieobsługiwany typ pakietu " + typ);
                            }
                        }
                        catch (Exception exc)
                        {
                            // Errors that SQLite raises reach the client as number 50000, not the
                            // number SQL Server gives the same fault.
                            BladSql blad = exc as BladSql;
                            NowaOdpowiedz();
                            Blad(blad != null ? blad.Numer : 50000, exc.Message);
                            Done(typ == 0x03 ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
                        }
                        Wyslij();
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                finally
                {
                    if (_baza != null)
                        _baza.Dispose();
                    _klient.Close();
                }
            }

            #region PAKIETY

            private byte[] CzytajKomunikat(out byte typ)
            {
                MemoryStream ms = new MemoryStream();
                byte[] naglowek = new byte[8];
                typ = 0;
                while (true)
                {
                    if (!CzytajDokladnie(naglowek, 8))
                        return null;
                    typ = naglowek[0];
                    int iDlugosc = (naglowek[2] << 8) | naglowek[3];
                    byte[] tresc = new byte[iDlugosc - 8];
                    if (!CzytajDokladnie(tresc, tresc.Length))
                        return null;
                    ms.Write(tresc, 0, tresc.Length);
                    // Status bit 0x01 ends the message; 0x08 (reset after a pooled re-open) is tolerated.
                    if ((naglowek[1] & 0x01) != 0)
                        return ms.ToArray();
                }
            }

            private bool CzytajDokladnie(byte[] bufor, int iIle)
            {
                int iJest = 0;
                while (iJest < iIle)
                {
                    int n = _strumien.Read(bufor, iJest, iIle - iJest);
                    if (n <= 0)
                        return false;
                    iJest += n;
                }
                return true;
            }

            private void NowaOdpowiedz()
            {
                _bufor = new MemoryStream();
                _w = new BinaryWriter(_bufor, Encoding.Unicode);
            }

            private void Wyslij()
            {
                byte[] dane = _bufor.ToArray();
                int iPorcja = _iRozmiarPakietu - 8;
                byte iNumer = 1;
                for (int iPoz = 0; iPoz < dane.Length || iPoz == 0; iPoz += iPorcja)
                {
                    int n = Math.Min(iPorcja, dane.Length - iPoz);
                    bool bOstatni = iPoz + n >= dane.Length;
                    byte[] pakiet = new byte[n + 8];
                    pakiet[0] = 0x04;
                    pakiet[1] = (byte)(bOstatni ? 0x01 : 0x00);
                    pakiet[2] = (byte)((n + 8) >> 8);
                    pakiet[3] = (byte)(n + 8);
                    pakiet[6] = iNumer++;
                    Array.Copy(dane, iPoz, pakiet, 8, n);
                    _strumien.Write(pakiet, 0, pakiet.Length);
                    if (bOstatni)
                        break;
                }
            }

            #endregion

            #region LOGOWANIE

            private void Prelogin()
            {
                // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator.
                byte[][] opcje = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[4], new byte[] { 0x00 } };
                int iPoz = opcje.Length * 5 + 1;
                for (int i = 0; i < opcje.Length; i++)
                {
                    _w.Write((byte)i);
                    _w.Write(new byte[] { (byte)(iPoz >> 8), (byte)iPoz, 0, (byte)opcje[i].Length });
                    iPoz += opcje[i].Length;
                }
                _w.Write((byte)0xFF);
                foreach (byte[] o in opcje)
                    _w.Write(o);
            }

            private static string Pole(byte[] d, int iPoz)
            {
                return Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, iPoz), BitConverter.ToUInt16(d, iPoz + 2) * 2);
            }

            private bool Login(byte[] d)
            {
                // Any packet size the client asks for is taken as is, whereas SQL Server keeps it
                // within 512 to 32767.
                _iRozmiarPakietu = BitConverter.ToInt32(d, 8);
                if ((d[25] & 0x80) != 0)
                    return OdmowaLogowania(18452, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
                string strUzytkownik = Pole(d, 40);
                byte[] haslo = new byte[BitConverter.ToUInt16(d, 46) * 2];
                for (int i = 0; i < haslo.Length; i++)
                {
                    byte b = (byte)(d[BitConverter.ToUInt16(d, 44) + i] ^ 0xA5);
                    haslo[i] = (byte)((b << 4) | (b >> 4));
                }
                string strBaza = Pole(d, 68);
                if (strUzytkownik != _serwer._strLogin || Encoding.Unicode.GetString(haslo) != _serwer._strHaslo)
                    return OdmowaLogowania(18456, "Login failed for user '" + strUzytkownik + "'.");
                string strPlik = _serwer.PlikBazy(strBaza);
                if (strBaza == "" || Path.GetFileName(strBaza) != strBaza || !File.Exists(strPlik))
                    return OdmowaLogowania(4060, "Cannot open database \"" + strBaza + "\" requested by the login. The login failed.");
                _baza = new SqliteConnection("Data Source=" + strPlik);
                _baza.Open();
                Wykonaj("PRAGMA busy_timeout = 5000", new List<Parametr>());
                NowaOdpowiedz();

                ZmianaSrodowiska(1, BVarchar(strBaza), BVarchar("master"));
                // The CI collation is only announced. SQLite's = still compares text
                // case-sensitively, so 'abc' = 'ABC' is false here, unlike on SQL Server with
                // Polish_CI_AS.
                ZmianaSrodowiska(7, new byte[] { 5 }.Concat(Kolacja).ToArray(), new byte[] { 0 });
                ZmianaSrodowiska(4, BVarchar(_iRozmiarPakietu.ToString()), BVarchar(_iRozmiarPakietu.ToString()));
                byte[] nazwa = BVarchar("Microsoft SQL Server");
                _w.Write((byte)0xAD);
                _w.Write((ushort)(1 + 4 + nazwa.Length + 4));
                _w.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04 });
                _w.Write(nazwa);
                _w.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
                Done(0xFD, 0, 0, 0);
                return true;
            }

            private bool OdmowaLogowania(int iNumer, string strTekst)
            {
                Blad(iNumer, strTekst);
                Done(0xFD, 0x02, 0, 0);
                return false;
            }

            private void ZmianaSrodowiska(byte typ, byte[] nowa, byte[] stara)
            {
                _w.Write((byte)0xE3);
                _w.Write((ushort)(1 + nowa.Length + stara.Length));
                _w.Write(typ);
                _w.Write(nowa);
                _w.Write(stara);
            }

            #endregion

            #region ZAPYTANIA

            private void Wsad(byte[] d)
            {
                int iNaglowki = BitConverter.ToInt32(d, 0);
                string strSql = Encoding.Unicode.GetString(d, iNaglowki, d.Length - iNaglowki);
                _tokenDone = 0xFD;
                Wykonaj(strSql, new List<Parametr>());
                Done(0xFD, 0x00, 0, 0);
            }

            private void Rpc(byte[] d)
            {
                int iPoz = BitConverter.ToInt32(d, 0);
                ushort iDlugosc = BitConverter.ToUInt16(d, iPoz);
                iPoz += 2;
                string strProcedura = null;
                if (iDlugosc == 0xFFFF)
                {
                    if (BitConverter.ToUInt16(d, iPoz) != 10)
                        throw new BladSql(2812, "Nieobsługiwana procedura systemowa " + BitConverter.ToUInt16(d, iPoz));
                    iPoz += 2;
                }
                else
                {
                    strProcedura = Encoding.Unicode.GetString(d, iPoz, iDlugosc * 2);
                    iPoz += iDlugosc * 2;
                }
                iPoz += 2;
                List<Parametr> parametry = new List<Parametr>();
                while (iPoz < d.Length)
                    parametry.Add(CzytajParametr(d, ref iPoz));

                _tokenDone = 0xFF;
                if (strProcedura == null)
                    Wykonaj((string)parametry[0].Wartosc, parametry.Skip(2).ToList());
                else
                    Procedura(NazwaObiektu(strProcedura), parametry);

                _w.Write((byte)0x79);
                _w.Write(0);
                for (int i = 0; i < parametry.Count; i++)
                {
                    if (!parametry[i].Wyjsciowy)
                        continue;
                    _w.Write((byte)0xAC);
                    _w.Write((ushort)i);
                    _w.Write(BVarchar(parametry[i].Nazwa));
                    _w.Write((byte)0x01);
                    Typ typ = TypWartosci(parametry[i].Wartosc, "");
                    _w.Write(0);
                    _w.Write((ushort)0x0001);
                    PiszTyp(typ);
                    PiszWartosc(typ, parametry[i].Wartosc);
                }
                Done(0xFE, 0x00, 0, 0);
            }

            private Parametr CzytajParametr(byte[] d, ref int iPoz)
            {
                Parametr p = new Parametr();
                p.Nazwa = Encoding.Unicode.GetString(d, iPoz + 1, d[iPoz] * 2);
                iPoz += 1 + d[iPoz] * 2;
                p.Wyjsciowy = (d[iPoz++] & 0x01) != 0;
                byte typ = d[iPoz++];
                switch (typ)
                {
                    case 0x26:
                        {
                            iPoz++;
                            int n = d[iPoz++];
                            p.Wartosc = n == 0 ? (object)DBNull.Value : n == 8 ? BitConverter.ToInt64(d, iPoz) : n == 4 ? BitConverter.ToInt32(d, iPoz) : n == 2 ? BitConverter.ToInt16(d, iPoz) : (object)(int)d[iPoz];
                            iPoz += n;
                            break;
                        }
                    case 0xE7:
                    case 0xA7:
                    case 0xEF:
                    case 0xAF:
                        {
                            ushort iMax = BitConverter.ToUInt16(d, iPoz);
                            iPoz += 2 + 5;
                            MemoryStream ms = new MemoryStream();
                            bool bNull;
                            if (iMax == 0xFFFF)
                            {
                                bNull = BitConverter.ToUInt64(d, iPoz) == ulong.MaxValue;
                                iPoz += 8;
                                for (int n; !bNull && (n = BitConverter.ToInt32(d, iPoz)) != 0; iPoz += n)
                                {
                                    iPoz += 4;
                                    ms.Write(d, iPoz, n);
                                }
                                if (!bNull)
                                    iPoz += 4;
                            }
                            else
                            {
                                int n = BitConverter.ToUInt16(d, iPoz);
                                iPoz += 2;
                                bNull = n == 0xFFFF;
                                if (!bNull)
                                    ms.Write(d, iPoz, n);
                                iPoz += bNull ? 0 : n;
                            }
                            Encoding kod = (typ == 0xE7 || typ == 0xEF) ? Encoding.Unicode : Kodowanie1250;
                            p.Wartosc = bNull ? (object)DBNull.Value : kod.GetString(ms.ToArray());
                            break;
                        }
                    case 0x63:
                    case 0x23:
                        {
                            iPoz += 4 + 5;
                            int n = BitConverter.ToInt32(d, iPoz);
                            iPoz += 4;
                            Encoding kod = typ == 0x63 ? Encoding.Unicode : Kodowanie1250;
                            p.Wartosc = n < 0 ? (object)DBNull.Value : kod.GetString(d, iPoz, n);
                            iPoz += Math.Max(n, 0);
                            break;
                        }
                    default:
                        throw new BladSql(8016, "Nieobsługiwany typ parametru 0x" + typ.ToString("X2") + " (" + p.Nazwa + ")");
                }
                return p;
            }

            private static string NazwaObiektu(string strNazwa)
            {
                string[] czesci = strNazwa.Split('.');
                return czesci[czesci.Length - 1].Trim('[', ']');
            }

            private void Procedura(string strNazwa, List<Parametr> parametry)
            {
                if (String.Equals(strNazwa, "spIdentyfikator", StringComparison.OrdinalIgnoreCase))
                {
                    // The host database's id generator: reserves @liczba ids for the table @nazwa
                    // and gives the first of them in @wynik.
                    Parametr nazwa = parametry.First(p => p.Nazwa == "@nazwa");
                    Parametr liczba = parametry.First(p => p.Nazwa == "@liczba");
                    Parametr wynik = parametry.First(p => p.Nazwa == "@wynik");
                    List<Parametr> argumenty = new List<Parametr> { nazwa, liczba };
                    using (SqliteTransaction tr = _baza.BeginTransaction())
                    {
                        Wykonaj("INSERT OR IGNORE INTO sys_Identyfikatory (nazwa, wartosc) VALUES (@nazwa, 0)", argumenty, false);
                        Wykonaj("UPDATE sys_Identyfikatory SET wartosc = wartosc + @liczba WHERE nazwa = @nazwa", argumenty, false);
                        SqliteCommand cmd = Polecenie("SELECT wartosc - @liczba + 1 FROM sys_Identyfikatory WHERE nazwa = @nazwa", argumenty);
                        wynik.Wartosc = Convert.ToInt32(cmd.ExecuteScalar());
                        tr.Commit();
                    }
                    return;
                }
                if (Obiekt(strNazwa) == "P")
                    throw new BladSql(50000, "Procedura '" + strNazwa + "' jest zapisana, ale ten zastępczy serwer nie wykonuje treści T-SQL.");
                throw new BladSql(2812, "Could not find stored procedure '" + strNazwa + "'.");
            }

            private string Obiekt(string strNazwa)
            {
                object typ = Polecenie("SELECT xtype FROM sysobjects WHERE name = @n", new List<Parametr> { new Parametr { Nazwa = "@n", Wartosc = strNazwa } }).ExecuteScalar();
                return typ as string;
            }

            private static readonly Regex TworzenieObiektu = new Regex(@"^\s*(CREATE|ALTER)\s+(PROCEDURE|PROC|TRIGGER)\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase);
            private static readonly Regex UsuwanieObiektu = new Regex(@"^\s*DROP\s+(PROCEDURE|PROC|TRIGGER)\s+([\w\.\[\]]+)\s*;?\s*$", RegexOptions.IgnoreCase);

            private SqliteCommand Polecenie(string strSql, List<Parametr> parametry)
            {
                SqliteCommand cmd = _baza.CreateCommand();
                // Every "dbo." or "[dbo]." is removed from the text, even inside string literals,
                // which SQL Server leaves as sent.
                cmd.CommandText = Regex.Replace(strSql, @"\[?\bdbo\]?\.", "", RegexOptions.IgnoreCase);
                foreach (Parametr p in parametry)
                    cmd.Parameters.AddWithValue(p.Nazwa, p.Wartosc);
                return cmd;
            }

            private void Wykonaj(string strSql, List<Parametr> parametry)
            {
                Wykonaj(strSql, parametry, true);
            }

            private void Wykonaj(string strSql, List<Parametr> parametry, bool bWyniki)
            {
                // This is recognised only when the batch begins with the keyword. A comment before
                // it sends the text to SQLite, while SQL Server accepts it.
                Match m = TworzenieObiektu.Match(strSql);
                if (m.Success)
                {
                    string strNazwa = NazwaObiektu(m.Groups[3].Value);
                    string strTyp = m.Groups[2].Value.ToUpper() == "TRIGGER" ? "TR" : "P";
                    bool bAlter = m.Groups[1].Value.ToUpper() == "ALTER";
                    string strJest = Obiekt(strNazwa);
                    if (!bAlter && strJest != null)
                        throw new BladSql(2714, "There is already an object named '" + strNazwa + "' in the database.");
                    if (bAlter && strJest != strTyp)
                        throw new BladSql(208, "Invalid object name '" + strNazwa + "'.");
                    Polecenie("INSERT OR REPLACE INTO sys_Obiekty (name, xtype, tekst) VALUES (@n, @t, @s)", new List<Parametr> {
                        new Parametr { Nazwa = "@n", Wartosc = strNazwa }, new Parametr { Nazwa = "@t", Wartosc = strTyp }, new Parametr { Nazwa = "@s", Wartosc = strSql } }).ExecuteNonQuery();
                    return;
                }
                m = UsuwanieObiektu.Match(strSql);
                if (m.Success)
                {
                    string strNazwa = NazwaObiektu(m.Groups[2].Value);
                    string strTyp = m.Groups[1].Value.ToUpper() == "TRIGGER" ? "TR" : "P";
                    if (Obiekt(strNazwa) != strTyp)
                        throw new BladSql(3701, "Cannot drop the " + (strTyp == "TR" ? "trigger" : "procedure") + " '" + strNazwa + "', because it does not exist or you do not have permission.");
                    Polecenie("DELETE FROM sys_Obiekty WHERE name = @n", new List<Parametr> { new Parametr { Nazwa = "@n", Wartosc = strNazwa } }).ExecuteNonQuery();
                    return;
                }

                using (SqliteDataReader rd = Polecenie(strSql, parametry).ExecuteReader())
                {
                    bool bZbior = false;
                    do
                    {
                        if (rd.FieldCount == 0)
                            continue;
                        bZbior = true;
                        List<object[]> wiersze = new List<object[]>();
                        while (rd.Read())
                        {
                            object[] w = new object[rd.FieldCount];
                            rd.GetValues(w);
                            wiersze.Add(w);
                        }
                        if (bWyniki)
                            ZbiorWynikow(rd, wiersze);
                    } while (rd.NextResult());
                    rd.Close();
                    if (bWyniki && (!bZbior || rd.RecordsAffected > 0))
                        Done(_tokenDone, 0x11, 0, Math.Max(rd.RecordsAffected, 0));
                }
            }

            #endregion

            #region WYNIKI

            private enum Typ { Int, BigInt, Bit, Money, Float, DataCzas, Tekst }

            private static Typ TypWartosci(object o, string strDeklaracja)
            {
                if (o is int || o is short || o is byte)
                    return Typ.Int;
                if (o is long)
                    return Typ.BigInt;
                if (o is bool)
                    return Typ.Bit;
                if (o is decimal)
                    return Typ.Money;
                if (o is double || o is float)
                    return Typ.Float;
                if (o is DateTime)
                    return Typ.DataCzas;
                if (o != null && !(o is DBNull))
                    return Typ.Tekst;
                string d = strDeklaracja.ToLower();
                if (d.Contains("bigint"))
                    return Typ.BigInt;
                if (d.Contains("int"))
                    return Typ.Int;
                if (d == "bit")
                    return Typ.Bit;
                if (d.Contains("money") || d.Contains("decimal") || d.Contains("numeric"))
                    return Typ.Money;
                if (d.Contains("float") || d.Contains("real"))
                    return Typ.Float;
                if (d.Contains("date"))
                    return Typ.DataCzas;
                return d == "" ? Typ.Int : Typ.Tekst;
            }

            private void ZbiorWynikow(SqliteDataReader rd, List<object[]> wiersze)
            {
                Typ[] typy = new Typ[rd.FieldCount];
                _w.Write((byte)0x81);
                _w.Write((ushort)rd.FieldCount);
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    // The type comes from the column's first non-null value and falls back to the
                    // declared type only when all values are null, so a column's type can change
                    // with its data; SQL Server types columns from the query.
                    object pierwsza = wiersze.Select(w => w[i]).FirstOrDefault(o => !(o is DBNull));
                    typy[i] = TypWartosci(pierwsza, rd.GetDataTypeName(i) ?? "");
                    // An expression with no declared type (count(*)) comes back as long: it is an
                    // int when all its values fit.
                    if (typy[i] == Typ.BigInt && rd.GetDataTypeName(i) != "bigint" && wiersze.All(w => w[i] is DBNull || Math.Abs(Convert.ToInt64(w[i])) <= int.MaxValue))
                        typy[i] = Typ.Int;
                    _w.Write(0);
                    _w.Write((ushort)0x0001);
                    PiszTyp(typy[i]);
                    _w.Write(BVarchar(rd.GetName(i)));
                }
                foreach (object[] w in wiersze)
                {
                    _w.Write((byte)0xD1);
                    for (int i = 0; i < w.Length; i++)
                        PiszWartosc(typy[i], w[i]);
                }
                Done(_tokenDone, 0x11, 0xC1, wiersze.Count);
            }

            private void PiszTyp(Typ typ)
            {
                switch (typ)
                {
                    case Typ.Int: _w.Write(new byte[] { 0x26, 4 }); break;
                    case Typ.BigInt: _w.Write(new byte[] { 0x26, 8 }); break;
                    case Typ.Bit: _w.Write(new byte[] { 0x68, 1 }); break;
                    // decimal and numeric go out as money rounded to four places, unlike SQL
                    // Server, which sends them as decimal with their own precision and scale.
                    case Typ.Money: _w.Write(new byte[] { 0x6E, 8 }); break;
                    case Typ.Float: _w.Write(new byte[] { 0x6D, 8 }); break;
                    case Typ.DataCzas: _w.Write(new byte[] { 0x6F, 8 }); break;
                    default:
                        _w.Write(new byte[] { 0xE7, 0xFF, 0xFF });
                        _w.Write(Kolacja);
                        break;
                }
            }

            private void PiszWartosc(Typ typ, object o)
            {
                bool bNull = o == null || o is DBNull;
                if (typ == Typ.Tekst)
                {
                    if (bNull)
                    {
                        _w.Write(ulong.MaxValue);
                        return;
                    }
                    byte[] b = Encoding.Unicode.GetBytes(Convert.ToString(o));
                    _w.Write((ulong)b.Length);
                    if (b.Length > 0)
                    {
                        _w.Write(b.Length);
                        _w.Write(b);
                    }
                    _w.Write(0);
                    return;
                }
                if (bNull)
                {
                    _w.Write((byte)0);
                    return;
                }
                switch (typ)
                {
                    case Typ.Int: _w.Write((byte)4); _w.Write(Convert.ToInt32(o)); break;
                    case Typ.BigInt: _w.Write((byte)8); _w.Write(Convert.ToInt64(o)); break;
                    case Typ.Bit: _w.Write((byte)1); _w.Write((byte)(Convert.ToBoolean(o) ? 1 : 0)); break;
                    case Typ.Float: _w.Write((byte)8); _w.Write(Convert.ToDouble(o)); break;
                    case Typ.Money:
                        long iKwota = (long)Math.Round(Convert.ToDecimal(o) * 10000);
                        _w.Write((byte)8);
                        _w.Write((int)(iKwota >> 32));
                        _w.Write((uint)iKwota);
                        break;
                    case Typ.DataCzas:
                        DateTime dt = Convert.ToDateTime(o);
                        _w.Write((byte)8);
                        _w.Write((dt.Date - new DateTime(1900, 1, 1)).Days);
                        _w.Write((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                        break;
                }
            }

            private void Done(byte token, ushort iStatus, ushort iPolecenie, long iWiersze)
            {
                _w.Write(token);
                _w.Write(iStatus);
                _w.Write(iPolecenie);
                _w.Write(iWiersze);
            }

            private void Blad(int iNumer, string strTekst)
            {
                byte[] tekst = Encoding.Unicode.GetBytes(strTekst);
                byte[] serwer = BVarchar("SerwerSql");
                _w.Write((byte)0xAA);
                _w.Write((ushort)(4 + 1 + 1 + 2 + tekst.Length + serwer.Length + 1 + 4));
                _w.Write(iNumer);
                _w.Write((byte)1);
                // All errors except these three get severity 16, while SQL Server gives some
                // others another level; 3701, for one, is level 11.
                _w.Write((byte)(iNumer == 4060 ? 11 : iNumer == 18456 || iNumer == 18452 ? 14 : 16));
                _w.Write((ushort)strTekst.Length);
                _w.Write(tekst);
                _w.Write(serwer);
                _w.Write((byte)0);
                _w.Write(1);
            }

            private static byte[] BVarchar(string s)
            {
                return new byte[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
            }

            #endregion
        }
    }
}
