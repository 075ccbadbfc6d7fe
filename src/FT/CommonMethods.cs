/*
 * Reads the WEBADMIN connection string from the application config and uses it to look up a user's
 * further connection strings and queue path, or to store a new WEBADMIN password. Both database
 * methods build a stored-procedure batch as text, run it on a DataFetcher that they close at once,
 * and pass any failure that DataFetcher reports to LogWriter instead of throwing.
 */
using System;
using System.Configuration;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using GenericDBManipulation;

namespace FT.iNetNet
{
    /// <summary>Where a user's data lives: the WEBADMIN database, and the user's ODIN server.</summary>
    public class UserInfo
    {
        public string WEBADMINConString { get; set; } = "";
        public string OMConString { get; set; } = "";
        public string OCProfileDBConString { get; set; } = "";
        public string OCMsmqpath { get; set; } = "";
    }

    public static class CommonMethods
    {
        /// <summary>WEBADMIN's connection string, and for a user id that WEBADMIN knows, the user's ODIN server settings.</summary>
        public static UserInfo SetUserInfo(string strUserID)
        {
            UserInfo objUserInfo = new UserInfo();
            objUserInfo.WEBADMINConString = ConfigurationManager.ConnectionStrings["WEBADMIN"].ConnectionString;
            // A blank or whitespace-only id skips the query and leaves the other three fields
            // empty, which lets UpdatePasswordinWebAdmin fetch just the config string; a null id
            // throws here.
            if (strUserID.Trim() == "")
                return objUserInfo;

            int nCode = 0;
            string strErrorMsg = "";
            DataFetcher dtFetch = new DataFetcher(objUserInfo.WEBADMINConString);
            DataTable dt = dtFetch.ExecuteTable("Exec stp_GetUserInfo '" + EscapeSql(strUserID.Trim()) + "'", ref nCode, ref strErrorMsg, 0);
            dtFetch.CloseConnection();
            // On a failed query or when no row matches, the three fields stay empty; when several
            // rows come back, only the first is read.
            if (nCode != 0)
                LogWriter.WriteLog("CommonMethods", "SetUserInfo", strErrorMsg);
            else if (dt.Rows.Count > 0)
            {
                objUserInfo.OMConString = Convert.ToString(dt.Rows[0]["OMConString"]);
                objUserInfo.OCProfileDBConString = Convert.ToString(dt.Rows[0]["OCProfileDBConString"]);
                objUserInfo.OCMsmqpath = Convert.ToString(dt.Rows[0]["OCMsmqpath"]);
            }
            return objUserInfo;
        }

        /// <summary>A password as the databases hold it: the same text always gives the same result.</summary>
        public static string Encrypting(string strText)
        {
            // The UTF-8 bytes are hashed with SHA-256 and written as hex with the dashes removed,
            // so the 32 hash bytes give 64 uppercase characters; null text throws.
            using (SHA256 objSha = SHA256.Create())
                return BitConverter.ToString(objSha.ComputeHash(Encoding.UTF8.GetBytes(strText))).Replace("-", "");
        }

        public static void UpdatePasswordinWebAdmin(string strUserID, string strGroupId, string strPassword)
        {
            int nCode = 0;
            string strErrorMsg = "";
            DataFetcher dtFetch = new DataFetcher(SetUserInfo("").WEBADMINConString);
            // The ids are trimmed but the password is sent exactly as given, and the scalar result
            // is ignored, so the method returns normally whether or not the update worked.
            dtFetch.ExecuteScalar("Exec stp_UpdateWebAdminPassword '" + EscapeSql(strUserID.Trim()) + "','" + EscapeSql(strGroupId.Trim()) + "','" + EscapeSql(strPassword) + "'", ref nCode, ref strErrorMsg);
            dtFetch.CloseConnection();
            if (nCode != 0)
                LogWriter.WriteLog("CommonMethods", "UpdatePasswordinWebAdmin", strErrorMsg);
        }

        internal static string EscapeSql(string strValue)
        {
            // Doubling each quote keeps the value inside its quoted literal: it's becomes it''s.
            return strValue.Replace("'", "''");
        }
    }
}
