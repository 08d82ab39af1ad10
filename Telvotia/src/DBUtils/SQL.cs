/*
 * Static helpers over SqlClient that return a fallback value (-1, false or null) and log through
 * TworLog instead of throwing. They cover single-value lookups, generic query and command runners,
 * and schema helpers that check sysobjects before creating, altering or dropping.
 * PrepareConnection turns an ADO connection string into a SqlClient one by cutting out the data
 * source, initial catalog, user id and password values. It can also start Sfera through InsERT.GT
 * with the same settings, and it returns an opened SqlConnection that the caller owns. The short
 * PrepareConnection overloads pass false for Sfera and end in the ADO overload, while
 * GetSferaObjFromConnection parses an existing SqlConnection the same way but returns the started
 * Sfera object.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace Telvotia.DBUtils
{
    public class Sql
    {

        /// <summary>
        /// Looks up uz_Id in pd_Uzytkownik for strIdentyfikator through a bound parameter, sending
        /// null as an empty string. Returns the first row's uz_Id, or -1 when no row matches. It
        /// also returns -1, after logging, when the query fails or uz_Id is not an Int32; a NULL
        /// column fails the cast.
        /// </summary>
        public static int IdPersoneluFromIdentyfikator(SqlConnection sqlCon, string strIdentyfikator)
        {
            try
            {
                Int32 iIdent = -1;
                string strSql = "SELECT uz_Id from pd_Uzytkownik WHERE uz_Identyfikator = @ident";
                System.Data.DataTable dt = new DataTable();
                System.Data.SqlClient.SqlDataAdapter sqlAdap = new SqlDataAdapter(strSql, sqlCon);
                sqlAdap.SelectCommand.Parameters.AddWithValue("@ident", strIdentyfikator ?? "");
                sqlAdap.Fill(dt);
                // With duplicate matches only the first returned row is used; the query has no
                // ORDER BY, so which row that is depends on the server.
                if (dt.Rows.Count > 0)
                    iIdent = (Int32)dt.Rows[0]["uz_Id"];
                return iIdent;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd pobrania identyfikatora użytkownika " + strIdentyfikator + " " + exc.Message);
                return -1;
            }
        }

        /// <summary>
        /// Returns true when the NIP on the first adr__Ewid row with adr_TypAdresu = 8 equals the
        /// literal below or equals strNip, or when today is earlier than dataSpr. No row, a NULL
        /// adr_NIP or a query error all reach the catch, which logs and returns false.
        /// </summary>
        public static bool SprawdzPoprawnoscPodmiotu(SqlConnection sqlCon, string strNip, DateTime dataSpr)
        {
            try
            {
                string strSql = "select adr_NIP from adr__Ewid where adr_TypAdresu = 8";
                System.Data.DataTable dt = new DataTable();
                System.Data.SqlClient.SqlDataAdapter sqlAdap = new SqlDataAdapter(strSql, sqlCon);
                sqlAdap.Fill(dt);
                // Only the first returned row is checked. Rows[0] throws on an empty table, and
                // the string cast throws on DBNull.
                string strNipKlienta = (string)dt.Rows[0].ItemArray.GetValue(0);
                // CompareTo is a culture-sensitive comparison, so the formats must match:
                // "123-456-78-90" does not equal "1234567890". The date test is strict: with
                // dataSpr equal to today only the NIP checks count, while with dataSpr tomorrow
                // the result is true whatever the NIP.
                if (strNipKlienta.CompareTo("111-111-11-11") == 0 || strNipKlienta.CompareTo(strNip) == 0 || DateTime.Today < dataSpr)
                    return true;
                else
                    return false;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd sprawdzania poprawności podmiotu, nip:" + strNip + " " + exc.Message);
                return false;
            }
        }

        #region FILL_MAIN_FORM

        #region NEW_SQL_STYLE
        /// <summary>
        /// Opens a SqlConnection from the ZestManLib data object's ADO connection without starting
        /// Sfera, and the local objGT is discarded. Returns null on failure of the connection step,
        /// as the main overload does.
        /// </summary>
        public static SqlConnection PrepareConnection(ZestManLib.IZestawienieComDane pZestawienieComDane)
        {
            object objGT = null;
            return PrepareConnection(pZestawienieComDane, false, InsERT.ProduktEnum.gtaProduktSubiekt, ref objGT);
        }

        /// <summary>
        /// Same as the ZestManLib overload but takes the ADO connection directly; Sfera is not
        /// started.
        /// </summary>
        public static SqlConnection PrepareConnectionFromADO(ADODB.Connection cnn)
        {
            object objGT = null;
            return PrepareConnection(cnn, false, InsERT.ProduktEnum.gtaProduktSubiekt, ref objGT);
        }

        /// <summary>
        /// Starts Sfera for eSfera using the server, database and credentials parsed from
        /// conn.ConnectionString, and returns the object from gt.Uruchom(0, 0). Returns null after
        /// logging on any failure. conn itself is not opened or changed; only its connection string
        /// is read.
        /// </summary>
        public static object GetSferaObjFromConnection(SqlConnection conn, InsERT.ProduktEnum eSfera)
        {
            try
            {
                object objGT = null;

                // The lowered copy is used only to find keys regardless of case. Values are cut
                // from the original string at the positions found, so their own case is kept.
                String strConn = conn.ConnectionString.ToLower();
                bool bAuthSQL = false;
                // Any "user id=" in the string selects mixed (SQL) authentication. Otherwise
                // Windows authentication is used and no credentials are read.
                if (strConn.IndexOf("user id=") > -1)
                    bAuthSQL = true;

                String strConnSfera = "";
                InsERT.GT gt = new InsERT.GT();
                if (bAuthSQL)
                {
                    //wyciagamy web server 
                    String strWebTmp = "data source=";
                    // For "Data Source=SRV;Initial Catalog=DB;" the key starts at 0 and the next
                    // ';' is at 15, so Substring(12, 15 - 0 - 12) yields "SRV". Each value must be
                    // followed by ';'. A missing key (IndexOf -1) makes IndexOf throw, and so does
                    // a final value without ';' through a negative Substring length; both end in
                    // the catch.
                    int iPosTmp = strConn.IndexOf(strWebTmp);
                    int iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strWebServer = conn.ConnectionString.Substring(iPosTmp + strWebTmp.Length, iPosEndTmp - iPosTmp - strWebTmp.Length);

                    //wyciągamy bazę 
                    String strDbTmp = "initial catalog=";
                    iPosTmp = strConn.IndexOf(strDbTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strBaza = conn.ConnectionString.Substring(iPosTmp + strDbTmp.Length, iPosEndTmp - iPosTmp - strDbTmp.Length);

                    //wyciągamy user id
                    String strUserIDTmp = "user id=";
                    iPosTmp = strConn.IndexOf(strUserIDTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strUserID = conn.ConnectionString.Substring(iPosTmp + strUserIDTmp.Length, iPosEndTmp - iPosTmp - strUserIDTmp.Length);

                    //wyciągamy password

                    String strPasswordTmp = "password=";
                    String strPassword = "";
                    iPosTmp = strConn.IndexOf(strPasswordTmp);
                    // The password is optional. When absent, strPassword stays empty, the rebuilt
                    // string omits the password pair, and Sfera gets an empty password.
                    if (iPosTmp > -1)
                    {
                        iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                        strPassword = conn.ConnectionString.Substring(iPosTmp + strPasswordTmp.Length, iPosEndTmp - iPosTmp - strPasswordTmp.Length);
                    }

                    // budujemy connection string - INSERTA 
                    if (strPassword == "")
                        strConnSfera = "user id=" + strUserID + ";" +
                                                         "data source=" + strWebServer + ";" +
                                                         "initial catalog=" + strBaza + ";";
                    else
                        strConnSfera = "user id=" + strUserID + ";" +
                                                         "password=" + strPassword + ";" +
                                                         "data source=" + strWebServer + ";" +
                                                         "initial catalog=" + strBaza + ";";

                    // ustawienia dla sfery
                    gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaMieszana;
                    gt.Baza = strBaza;
                    gt.Produkt = eSfera;
                    gt.Serwer = strWebServer;
                    gt.Uzytkownik = strUserID;
                    gt.UzytkownikHaslo = strPassword;
                }
                else
                {
                    //wyciagamy web server 
                    String strWebTmp = "data source=";
                    int iPosTmp = strConn.IndexOf(strWebTmp);
                    int iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strWebServer = conn.ConnectionString.Substring(iPosTmp + strWebTmp.Length, iPosEndTmp - iPosTmp - strWebTmp.Length);

                    //wyciągamy bazę 
                    String strDbTmp = "initial catalog=";
                    iPosTmp = strConn.IndexOf(strDbTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strBaza = conn.ConnectionString.Substring(iPosTmp + strDbTmp.Length, iPosEndTmp - iPosTmp - strDbTmp.Length);

                    // budujemy connection string - INSERTA 
                    strConnSfera = "integrated security=SSPI;" +
                                            "data source=" + strWebServer + ";" +
                                            "persist security info=False;" +
                                            "initial catalog=" + strBaza + ";";

                    // ustawienia dla sfery
                    gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaWindows;
                    gt.Baza = strBaza;
                    gt.Serwer = strWebServer;
                    gt.Produkt = eSfera;
                }

                objGT = gt.Uruchom(0, 0);

                // Any failure from here on, including opening this connection after Sfera has
                // started, ends in the catch and returns null. The connection only checks the
                // rebuilt string and is closed again.
                SqlConnection cnnFinal = new SqlConnection(strConnSfera);
                cnnFinal.Open();
                cnnFinal.Close();

                return objGT;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd pobierania obiektu Sfery " + exc.Message);
                return null;
            }
        }

        public static int GetIdentyfikator(string strTabela, SqlConnection sqlCon)
        {
            try
            {
                System.Data.SqlClient.SqlCommand sqlcmdSp = sqlCon.CreateCommand();
                sqlcmdSp.CommandType = System.Data.CommandType.StoredProcedure;

                System.Data.SqlClient.SqlParameter sqlParamSp1 = sqlcmdSp.Parameters.Add("@nazwa", System.Data.SqlDbType.VarChar, 50);
                sqlParamSp1.Direction = System.Data.ParameterDirection.Input;
                sqlParamSp1.Value = strTabela;

                System.Data.SqlClient.SqlParameter sqlParam2 = sqlcmdSp.Parameters.Add("@liczba", System.Data.SqlDbType.Int);
                sqlParam2.Direction = System.Data.ParameterDirection.Input;
                sqlParam2.Value = 1;

                System.Data.SqlClient.SqlParameter sqlParam3 = sqlcmdSp.Parameters.Add("@wynik", System.Data.SqlDbType.Int);
                sqlParam3.Direction = System.Data.ParameterDirection.Output;

                sqlcmdSp.CommandText = "spIdentyfikator";
                sqlcmdSp.ExecuteNonQuery();

                object objOut = sqlParam3.Value;
                // The output value is available once ExecuteNonQuery returns. A SQL NULL arrives
                // as DBNull.Value, which is not null, so it reaches the int cast, throws and ends
                // as -1.
                if (objOut != null)
                    return (int)objOut;
                else
                    return -1;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd pobrania identyfikatora do tabeli " + strTabela + " " + exc.Message);
                return -1;
            }
        }

        #endregion

        /// <summary>
        /// Parses cnn.ConnectionString exactly as GetSferaObjFromConnection does, and starts Sfera
        /// into objGT only when bUzyjSfery is true. It then opens and returns a new SqlConnection
        /// built from the parsed values, which the caller must close. On any failure it logs and
        /// returns null. objGT keeps whatever was assigned before the failure, so Sfera can already
        /// be running when null comes back.
        /// </summary>
        public static SqlConnection PrepareConnection(ADODB.Connection cnn, Boolean bUzyjSfery, InsERT.ProduktEnum eSfera, ref object objGT)
        {
            try
            {
                // Only data source, initial catalog, user id and password are carried into the new
                // string; every other pair of the ADO string, such as Provider, is dropped.
                String strConn = cnn.ConnectionString.ToLower();
                bool bAuthSQL = false;
                // When no "user id=" appears, the SqlClient string uses integrated security=SSPI
                // and Sfera is given gtaAutentykacjaWindows.
                if (strConn.IndexOf("user id=") > -1)
                    bAuthSQL = true;

                String strConnSfera = "";
                InsERT.GT gt = new InsERT.GT();
                if (bAuthSQL)
                {
                    //wyciagamy web server 
                    String strWebTmp = "data source=";
                    int iPosTmp = strConn.IndexOf(strWebTmp);
                    int iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strWebServer = cnn.ConnectionString.Substring(iPosTmp + strWebTmp.Length, iPosEndTmp - iPosTmp - strWebTmp.Length);

                    //wyciągamy bazę 
                    String strDbTmp = "initial catalog=";
                    // With "Data Source=SRV;Initial Catalog=DB" and no final ';', this IndexOf
                    // returns -1 and the Substring length goes negative and throws, so null is
                    // returned.
                    iPosTmp = strConn.IndexOf(strDbTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strBaza = cnn.ConnectionString.Substring(iPosTmp + strDbTmp.Length, iPosEndTmp - iPosTmp - strDbTmp.Length);

                    //wyciągamy user id
                    String strUserIDTmp = "user id=";
                    iPosTmp = strConn.IndexOf(strUserIDTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strUserID = cnn.ConnectionString.Substring(iPosTmp + strUserIDTmp.Length, iPosEndTmp - iPosTmp - strUserIDTmp.Length);

                    //wyciągamy password

                    String strPasswordTmp = "password=";
                    String strPassword = "";
                    iPosTmp = strConn.IndexOf(strPasswordTmp);
                    if (iPosTmp > -1)
                    {
                        iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                        strPassword = cnn.ConnectionString.Substring(iPosTmp + strPasswordTmp.Length, iPosEndTmp - iPosTmp - strPasswordTmp.Length);
                    }

                    // budujemy connection string - INSERTA 
                    if (strPassword == "")
                        strConnSfera = "user id=" + strUserID + ";" +
                                                         "data source=" + strWebServer + ";" +
                                                         "initial catalog=" + strBaza + ";";
                    else
                        strConnSfera = "user id=" + strUserID + ";" +
                                                         "password=" + strPassword + ";" +
                                                         "data source=" + strWebServer + ";" +
                                                         "initial catalog=" + strBaza + ";";

                    // ustawienia dla sfery
                    gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaMieszana;
                    gt.Baza = strBaza;
                    gt.Produkt = eSfera;
                    gt.Serwer = strWebServer;
                    gt.Uzytkownik = strUserID;
                    gt.UzytkownikHaslo = strPassword;
                }
                else
                {
                    //wyciagamy web server 
                    String strWebTmp = "data source=";
                    int iPosTmp = strConn.IndexOf(strWebTmp);
                    int iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strWebServer = cnn.ConnectionString.Substring(iPosTmp + strWebTmp.Length, iPosEndTmp - iPosTmp - strWebTmp.Length);

                    //wyciągamy bazę 
                    String strDbTmp = "initial catalog=";
                    iPosTmp = strConn.IndexOf(strDbTmp);
                    iPosEndTmp = strConn.IndexOf(";", iPosTmp, strConn.Length - iPosTmp);
                    String strBaza = cnn.ConnectionString.Substring(iPosTmp + strDbTmp.Length, iPosEndTmp - iPosTmp - strDbTmp.Length);

                    // budujemy connection string - INSERTA 
                    strConnSfera = "integrated security=SSPI;" +
                                            "data source=" + strWebServer + ";" +
                                            "persist security info=False;" +
                                            "initial catalog=" + strBaza + ";";

                    // ustawienia dla sfery
                    gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaWindows;
                    gt.Baza = strBaza;
                    gt.Serwer = strWebServer;
                    gt.Produkt = eSfera;
                }
                // With bUzyjSfery false, objGT is left as passed in; this is how the short
                // overloads get a plain connection.
                if (bUzyjSfery)
                    objGT = gt.Uruchom(0, 0);

                // Unlike in GetSferaObjFromConnection, this connection is left open for the
                // caller.
                SqlConnection cnnFinal = new SqlConnection(strConnSfera);
                cnnFinal.Open();

                return cnnFinal;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd przy tworzeniu połączenia do bazy " + exc.Message);
                return null;
            }
        }// prepare conn

        /// <summary>
        /// Unwraps the ADO connection from the ZestManLib data object. This cast sits outside any
        /// try, so a Connection of another type throws to the caller instead of giving null.
        /// </summary>
        public static SqlConnection PrepareConnection(ZestManLib.IZestawienieComDane pZestawienieComDane, Boolean bUzyjSfery, InsERT.ProduktEnum eSfera, ref object objGT)
        {
            ADODB.Connection cnn = (ADODB.Connection)pZestawienieComDane.Connection;
            return PrepareConnection(cnn, bUzyjSfery, eSfera, ref objGT);
        }

        #endregion

        #region SQL_COMMANDS

        /// <summary>
        /// Runs strSql as given and returns the first column of the first row. When there are no
        /// rows (Rows[0] throws) or the query fails, it logs at info level and returns null. A SQL
        /// NULL in that cell comes back as DBNull.Value, so callers must check for both.
        /// </summary>
        public static object GetValueFromQuery(string strSql, SqlConnection conn)
        {
            try
            {
                System.Data.DataTable dt = new DataTable();
                System.Data.SqlClient.SqlDataAdapter sqlAdap = new SqlDataAdapter(strSql, conn);
                sqlAdap.Fill(dt);
                return dt.Rows[0][0];
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogInfo("get value from query , brak rekordów " + strSql + " " + exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Same as ExecuteCommand, except that failures are logged as a warning instead of an
        /// error.
        /// </summary>
        public static Boolean ExecuteCommandSoft(string sqlCommand, SqlConnection conn)
        {
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandText = sqlCommand;
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogWarning("błąd wykonywania komendy Sql " + sqlCommand + " " + exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs a non-query and returns false after logging an error when it fails, including when
        /// conn is closed, since SqlCommand does not open it. Nothing is thrown to the caller.
        /// </summary>
        public static Boolean ExecuteCommand(string sqlCommand, SqlConnection conn)
        {
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandText = sqlCommand;
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd wykonywania komendy Sql " + sqlCommand + " " + exc.Message);
                return false;
            }
        }

        /// <summary>
        /// True when any sysobjects row has this name, whatever the object type. A null name is
        /// sent as empty. A failing query logs and returns false, which callers cannot tell apart
        /// from not found.
        /// </summary>
        public static Boolean ExistsInDB(string strName, SqlConnection sqlCon)
        {
            try
            {
                string strSql = "select * from sysobjects where name = @name";
                System.Data.DataTable dt = new DataTable();
                System.Data.SqlClient.SqlDataAdapter sqlAdap = new SqlDataAdapter(strSql, sqlCon);
                sqlAdap.SelectCommand.Parameters.AddWithValue("@name", strName ?? "");
                sqlAdap.Fill(dt);
                if (dt.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd sprawdzania  " + strName + " " + exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns all rows of strQuery in a new DataTable, or an empty table when there are none.
        /// Returns null after logging when the query fails. Fill opens and closes sqlCon itself if
        /// it is closed.
        /// </summary>
        public static DataTable TableFromQuery(string strQuery, SqlConnection sqlCon)
        {
            try
            {
                System.Data.DataTable dt = new DataTable();
                System.Data.SqlClient.SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dt);
                return dt;
            }
            catch (Exception exc)
            {
                TworLog.getInstance().LogError("błąd SQL  " + strQuery + " " + exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs the drop statement strSql only when an object named strName exists, so a second
        /// call finds nothing and does nothing. The result of ExecuteCommand is ignored.
        /// </summary>
        public static void DeleteObjectInDB(string strName, string strSql, SqlConnection sqlCon)
        {
            if (ExistsInDB(strName, sqlCon))
                ExecuteCommand(strSql, sqlCon);
        }

        /// <summary>
        /// When strName exists, every case-sensitive CREATE in strSql becomes ALTER before running,
        /// so "CREATE PROCEDURE p AS SELECT 1" runs as "ALTER PROCEDURE p AS SELECT 1". Otherwise
        /// strSql runs unchanged. A lowercase "create" is not replaced.
        /// </summary>
        public static void UpdateObjectInDB(string strName, string strSql, SqlConnection sqlCon)
        {
            if (ExistsInDB(strName, sqlCon))
                strSql = strSql.Replace("CREATE", "ALTER");
            ExecuteCommand(strSql, sqlCon);
        }

        /// <summary>
        /// Runs strSql only when no object named strName exists. Returns false both when it already
        /// exists and when the command fails.
        /// </summary>
        public static Boolean AddObjectToDB(string strName, string strSql, SqlConnection sqlCon)
        {
            if (ExistsInDB(strName, sqlCon))
                return false;
            else
                return ExecuteCommand(strSql, sqlCon);
        }

        #endregion
    }
}
