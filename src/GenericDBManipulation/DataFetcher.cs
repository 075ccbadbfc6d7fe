/*
 * Wraps one SqlConnection that whichever execute call comes first opens. It stays open across
 * later calls until CloseConnection, so a caller can run several batches on it and must close it
 * itself. Errors come back through the ref code and message rather than as exceptions.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace GenericDBManipulation
{
    /// <summary>Runs SQL batches on one database. Code 0 when a batch worked; otherwise -1 and the error's text, without throwing.</summary>
    public class DataFetcher
    {
        private readonly SqlConnection objConnection;

        public DataFetcher(string strConString)
        {
            objConnection = new SqlConnection(strConString);
        }

        /// <summary>
        /// A timeout of 0 lets the command wait without limit, and the table is returned even on
        /// failure, never null, so callers must check nCode before reading rows.
        /// </summary>
        public DataTable ExecuteTable(string strSql, ref int nCode, ref string strErrorMsg, int nTimeOut)
        {
            DataTable dt = new DataTable();
            try
            {
                OpenConnection();
                using (SqlCommand objCommand = new SqlCommand(strSql, objConnection) { CommandTimeout = nTimeOut })
                using (SqlDataReader objReader = objCommand.ExecuteReader())
                    dt.Load(objReader);
                // On success strErrorMsg is left as the caller passed it.
                nCode = 0;
            }
            catch (Exception ex)
            {
                nCode = -1;
                strErrorMsg = ex.Message;
            }
            return dt;
        }

        /// <summary>
        /// Uses SqlCommand's default timeout rather than a caller's value, and returns the first
        /// column of the first row, null when there is no row or the call failed.
        /// </summary>
        public object ExecuteScalar(string strSql, ref int nCode, ref string strErrorMsg)
        {
            try
            {
                OpenConnection();
                using (SqlCommand objCommand = new SqlCommand(strSql, objConnection))
                {
                    object objValue = objCommand.ExecuteScalar();
                    nCode = 0;
                    return objValue;
                }
            }
            catch (Exception ex)
            {
                nCode = -1;
                strErrorMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Closing an already closed connection does nothing, so calling this after a failure is
        /// harmless.
        /// </summary>
        public void CloseConnection()
        {
            objConnection.Close();
        }

        private void OpenConnection()
        {
            // Opening only when not already open lets successive execute calls share the
            // connection.
            if (objConnection.State != ConnectionState.Open)
                objConnection.Open();
        }
    }
}
