using System.Configuration;

namespace FT.GenericBL
{
    /// <summary>The site's settings, from web.config's appSettings.</summary>
    public static class ConfigManager
    {
        /// <summary>Y: log in through the ODIN server; N: against the WEBADMIN database.</summary>
        public static string LOGIN_THROUGH_ODIN_STATUS { get { return ConfigurationManager.AppSettings["LOGIN_THROUGH_ODIN_STATUS"]; } }

        /// <summary>OFF hides the new-registration link.</summary>
        public static string UD_NEWREG_LINK { get { return ConfigurationManager.AppSettings["UD_NEWREG_LINK"]; } }

        /// <summary>How many times the OCProfile database is asked for the ODIN server's answer to a login.</summary>
        public static string LOGIN_DBPOLL_COUNT { get { return ConfigurationManager.AppSettings["LOGIN_DBPOLL_COUNT"]; } }

        /// <summary>Y: that polling runs on a thread of its own.</summary>
        public static string LOGIN_THREAD_STATUS { get { return ConfigurationManager.AppSettings["LOGIN_THREAD_STATUS"]; } }
    }
}
