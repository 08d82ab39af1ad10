/*
 * Static helpers that show modal message boxes with fixed captions, open the credits dialog filled
 * from the TworApplication settings, and write text files in the folder of the executing assembly.
 * StartLog, WriteToLog and EndLog share one writer and must be called in that order;
 * SimpleWriteToLog does all three for a single string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Telvotia
{
    public class Utils
    {
        public static void ShowWarning(string str)
        {
            MessageBox.Show(str, "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string str)
        {
            MessageBox.Show(str, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfo(string str)
        {
            MessageBox.Show(str, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowCredits()
        {
            // The dialog title is the application name followed by a suffix, and the version label
            // shows GetVersion.
            Telvotia.Forms.OProgramieForm f = new Telvotia.Forms.OProgramieForm();

            f.Text = TworApplication.getInstance().GetName() + " - informacje";
            f.lblWersja.Text = TworApplication.getInstance().GetVersion();

            f.ShowDialog();            
        }

        public static void SimpleWriteToLog(string str, string fileName)
        {
            // CodeBase is a URI, so after GetDirectoryName the "file:\" prefix (Windows) or the
            // "file:" prefix (Mono) is stripped to leave a plain folder path.
            string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            strPath = strPath.Replace(@"file:\", "").Replace("file:", "");
            // Joins the folder and the file name with a backslash separator.
            strPath += @"\";
            strPath += fileName;
            // This constructor overwrites any existing file of that name instead of appending to
            // it.
            StreamWriter w = new StreamWriter(strPath);
            w.Write(str);
            w.Close();
        }
        
        public static string getCurrentDir()
        {
            // Uses the same derivation as the log helpers and returns the folder with no trailing
            // separator.
            string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            strPath = strPath.Replace(@"file:\", "").Replace("file:", "");
            return strPath;
        }

        public static StreamWriter StartLog(string fileName)
        {
            string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            strPath = strPath.Replace(@"file:\", "").Replace("file:", "");
            strPath += @"\";
            strPath += fileName;
            // The caller owns the returned writer and must pass it to EndLog, which closes the
            // file and flushes its content.
            StreamWriter w = new StreamWriter(strPath);
            return w;
        }

        public static void WriteToLog(StreamWriter ws, string strVal)
        {
            // Each call writes a separate line.
            ws.WriteLine(strVal);
        }

        public static void EndLog(StreamWriter ws)
        {
            ws.Close();
        }

    }
}
