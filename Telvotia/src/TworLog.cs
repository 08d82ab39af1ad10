using System;
using System.IO;
using System.Reflection;

namespace Telvotia
{
    public class TworLog
    {
        public const int LOG_ERROR = 0;
        public const int LOG_WARNING = 1;
        public const int LOG_INFO = 2;


        public static TworLog m_instance;

        private StreamWriter m_writer;
        public int m_LogLevel;

        /// <summary>
        /// ustawienie poziomu logowania
        /// </summary>
        /// <param name="nLevel">poziom - 0 tylko błędy, 1 błędy i ostrzeżenia, 2 wszystko</param>
        public void SetLogLevel(int nLevel)
        {
            m_LogLevel = nLevel;
        }
        /// <summary>
        /// zapis błędu do logu
        /// </summary>
        /// <param name="strText">informacja o błędzie</param>
        public void LogError(string strText)
        {
            WriteToLog(strText);
        }
        /// <summary>
        /// zapis ostrzeżenia do logu
        /// </summary>
        /// <param name="strText">informacja o ostrzeżeniu</param>
        public void LogWarning(string strText)
        {
            if (m_LogLevel >= LOG_WARNING)
            {
                WriteToLog(strText);
            }
        }
        /// <summary>
        /// zapis inforamcji do logu
        /// </summary>
        /// <param name="strText">tekst informacji</param>
        public void LogInfo(string strText)
        {
            if (m_LogLevel >= LOG_INFO)
            {
                WriteToLog(strText);
            }
        }


        private TworLog()
        {
            m_LogLevel = LOG_ERROR;
            m_writer = null;
        }
        /// <summary>
        /// instancja klasy
        /// </summary>
        /// <returns></returns>
        public static TworLog getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new TworLog();
            }
            return m_instance;
        }
        /// <summary>
        /// rozpoczęcie logowanies
        /// </summary>
        /// <param name="strFileName">nazwa pliku do którego ma być zapisywany log</param>
        /// <returns></returns>
        public bool StartLog(string strFileName)
        {
            try
            {
                if (m_writer != null)
                {
                    return true;
                }
                string strDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                strDir = strDir.Replace("file:\\","").Replace("file:", "");
                m_writer = new StreamWriter(strDir + "\\" + strFileName);
                // każdy wpis trafia od razu do pliku, więc nie ginie, gdy proces kończy się bez CloseLog
                m_writer.AutoFlush = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool WriteToLogNoLineEnd(string strText)
        {
            try
            {
                if (m_writer == null)
                {
                    StartLog("TelvotiaLog.txt");
                }
                m_writer.Write(strText);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// zapis informacji do logu
        /// </summary>
        /// <param name="strText">tekst</param>
        /// <returns></returns>
        public bool WriteToLog(string strText)
        {
            try
            {
                if (m_writer == null)
                {
                    StartLog("TelvotiaLog.txt");
                }
                m_writer.WriteLine(strText);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// zakończenie logowania
        /// </summary>
        /// <returns></returns>
        public bool CloseLog()
        {
            try
            {
                if (m_writer != null)
                {
                    m_writer.Close();
                    m_writer = null;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        ~TworLog()
        {
            try
            {
                if (m_writer != null)
                {
                    m_writer.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
