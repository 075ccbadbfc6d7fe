using System;
using System.Data;
using System.Messaging;
using System.Threading;
using FT;
using GenericDBManipulation;

namespace iNetNetAUTH
{
    /// <summary>Logs in through the ODIN server: the request goes to its MSMQ queue, the answer comes back in the OCProfile database.</summary>
    public class ClsNetNetUtility
    {
        private readonly string strOCProfileDBConString;

        public ClsNetNetUtility(string strOCProfileDBConString)
        {
            this.strOCProfileDBConString = strOCProfileDBConString;
        }

        /// <summary>
        /// Sends the login request to the queue at strMsmqPath, then asks OCProfile for the answer up to nDbCountToCheck times, a second apart
        /// (on a thread of its own when strAddThreadforDBPolling is Y). Columns: request id, user id, nLogonStatusCode, client code,
        /// days left, sLogonMessage, last logon time.
        /// </summary>
        public DataTable NetNetLiteAuthentication(string strLoginReqMsg, string strMsmqPath, string strTranReqID, string strUserID, int nDbCountToCheck, string strAddThreadforDBPolling)
        {
            try
            {
                using (MessageQueue objQueue = new MessageQueue(strMsmqPath))
                    objQueue.Send(strLoginReqMsg);
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("ClsNetNetUtility", "NetNetLiteAuthentication", ex.ToString());
                return ResponseRow(strTranReqID, strUserID, eToaLoginResult.LOGIN_ERROR_CODE);
            }

            DataTable dtResponse = null;
            if (strAddThreadforDBPolling.Trim().ToUpper() == "Y")
            {
                Thread objThread = new Thread(() => dtResponse = PollLogonResponse(strTranReqID, nDbCountToCheck));
                objThread.Start();
                objThread.Join();
            }
            else
                dtResponse = PollLogonResponse(strTranReqID, nDbCountToCheck);
            return dtResponse ?? ResponseRow(strTranReqID, strUserID, eToaLoginResult.LOGON_NO_RESPONSE_ERROR_CODE);
        }

        private DataTable PollLogonResponse(string strTranReqID, int nDbCountToCheck)
        {
            for (int i = 0; i < nDbCountToCheck; i++)
            {
                if (i > 0)
                    Thread.Sleep(1000);
                int nCode = 0;
                string strErrorMsg = "";
                DataFetcher dtFetch = new DataFetcher(strOCProfileDBConString);
                DataTable dt = dtFetch.ExecuteTable("Exec stp_GetLogonResponse '" + FT.iNetNet.CommonMethods.EscapeSql(strTranReqID) + "'", ref nCode, ref strErrorMsg, 0);
                dtFetch.CloseConnection();
                if (nCode != 0)
                    LogWriter.WriteLog("ClsNetNetUtility", "PollLogonResponse", strErrorMsg);
                else if (dt.Rows.Count > 0)
                    return dt;
            }
            return null;
        }

        private static DataTable ResponseRow(string strTranReqID, string strUserID, eToaLoginResult eResult)
        {
            DataTable dt = new DataTable();
            foreach (string strColumn in new[] { "sTranReqId", "sUserId", "nLogonStatusCode", "sClientCode", "nDaysLeft", "sLogonMessage", "dLastLogonTime" })
                dt.Columns.Add(strColumn);
            dt.Rows.Add(strTranReqID, strUserID, (int)eResult, "", "0", eResult.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return dt;
        }
    }
}
