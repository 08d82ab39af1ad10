/*
 * Keeps the application-wide settings in one lazily created instance reached through getInstance:
 * the name, the version, a demo flag, a Pdm string and a website. Each setter overwrites one
 * field, and the matching getter returns it; Utils.ShowCredits reads the name and the version.
 */
namespace Telvotia
{
    public class TworApplication
    {
       
        private string m_strAppName;
        private string m_strVersion;
        private bool m_bWersjaDemo;
        private string m_strNIPNabywcy;
        private string m_strWebsite;

        /// <summary>
        /// The constructor is private, so getInstance is the only way to get an instance. These
        /// defaults apply until the setters are called.
        /// </summary>
        private TworApplication()
        {
            m_strAppName = "nieznana";
            m_strVersion = "0.00";
            m_bWersjaDemo = false;
            m_strNIPNabywcy = "";  
            m_strWebsite = "";          
        }

        private static TworApplication m_Instance;

        public static TworApplication getInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (m_Instance == null)
            {
                m_Instance = new TworApplication();
            }
            return m_Instance;
        }

        public void SetName(string  strName)
        {
            m_strAppName = strName;
        }

        public void SetDemo(bool bDemo)
        {
            m_bWersjaDemo = bDemo;
        }

        public bool IsDemo()
        {
            return m_bWersjaDemo;
        }

        public string  GetName()
        {
            return m_strAppName;
        }

        public void SetVersion(string strVersion)
        {
            m_strVersion = strVersion;
        }

        public string GetVersion()
        {
            return m_strVersion;
        }

        /// <summary>
        /// The Pdm value is stored in m_strNIPNabywcy, and GetPdm reads that field back.
        /// </summary>
        public void SetPdm(string strPdm)
        {
            m_strNIPNabywcy = strPdm;
        }

        public string GetPdm()
        {
            return m_strNIPNabywcy;
        }

        public void SetWebsite(string strWeb)
        {
            m_strWebsite = strWeb;
        }

        public string GetWebsite()
        {
            return m_strWebsite;
        }

       

    }
}
