// Stand-in for SQL Server and for the ODIN server, which can't be had here; not part of the product.
// As SQL Server it speaks the TDS wire protocol on 127.0.0.1 and serves the WEBADMIN and OCProfile databases (the login's
// Initial Catalog): it runs the `Exec stp_...` batches that the site sends on the users of a data file, kept in memory.
// As the ODIN server it reads login requests from its MSMQ queue, authenticates them on the same users by the same rules,
// and stores the answer that OCProfile's stp_GetLogonResponse returns.
// Usage: mono StandInServer.exe <port> <users file> <MSMQ path>
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FT.iNetNet;
using iNetNetAUTH;

static class StandInServer
{
    static readonly object objLock = new object();
    /// <summary>
    /// All data lives in memory, read from the users file at start, so every change is lost when
    /// the process stops, unlike a SQL Server database.
    /// </summary>
    static readonly DataTable dtUsers = new DataTable();
    static readonly Dictionary<string, object[]> dictLogonResponses = new Dictionary<string, object[]>();

    static void Main(string[] args)
    {
        // The users file: a header line of column names, then a user a line, '|' between values; '#' starts a comment.
        string[] arrLines = File.ReadAllLines(args[1]).Where(l => l.Trim() != "" && !l.StartsWith("#")).ToArray();
        foreach (string strColumn in arrLines[0].Split('|'))
            dtUsers.Columns.Add(strColumn);
        foreach (string strLine in arrLines.Skip(1))
            dtUsers.Rows.Add(strLine.Split('|'));
        dtUsers.PrimaryKey = new[] { dtUsers.Columns["sUserId"] };
        // OCProfile keeps a password of its own, and both databases record sessions.
        dtUsers.Columns.Add("sOCPassword");
        dtUsers.Columns.Add("sSessionId");
        dtUsers.Columns.Add("sOCSessionId");
        foreach (DataRow objUser in dtUsers.Rows)
            objUser["sOCPassword"] = objUser["sPassword"];

        new Thread(() => ServeQueue(args[2])) { IsBackground = true }.Start();
        TcpListener objListener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        objListener.Start();
        Console.WriteLine("Stand-in serving on 127.0.0.1:" + args[0] + " and " + args[2]);
        while (true)
        {
            TcpClient objClient = objListener.AcceptTcpClient();
            new Thread(() => Serve(objClient)) { IsBackground = true }.Start();
        }
    }

    static DataTable Execute(string strDatabase, string strProcedure, List<string> lstArgs)
    {
        DataRow objUser = lstArgs.Count > 0 ? dtUsers.Rows.Find(lstArgs[0]) : null;
        switch (strDatabase + "." + strProcedure)
        {
            case "WEBADMIN.stp_GetUserInfo":
                return UserTable(objUser, "OMConString", "OCProfileDBConString", "OCMsmqpath");
            case "WEBADMIN.stp_GetUserDetails":
                return UserTable(objUser, dtUsers.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            case "WEBADMIN.stp_CheckAdminUser":
                return Table(new[] { "nAdmin" }, new object[] { objUser != null && (string)objUser["bAdmin"] == "1" ? "0" : "1" });
            case "WEBADMIN.stp_AuthenticateWebAdminUser":
                object[] arrWebAdmin = Authenticate(objUser, "sPassword", lstArgs[1], lstArgs[2]);
                return Table(new[] { "Code", "NoOfDaysForPwdExpiry", "GroupId", "UserLastLogonTime" }, arrWebAdmin);
            case "WEBADMIN.stp_SetSession":
                objUser["sSessionId"] = lstArgs[1];
                return null;
            case "WEBADMIN.stp_CheckPasswordSettings":
                return UserTable(objUser, "sQuestion", "sAnswer");
            case "WEBADMIN.stp_UpdateWebAdminPassword":
                objUser["sPassword"] = lstArgs[2];
                return null;
            case "OCProfile.stp_CheckUserCategory":
                return UserTable(objUser, "nOdinCategory");
            case "OCProfile.stp_AuthenticateRetailUser":
                object[] arrRetail = Authenticate(objUser, "sOCPassword", lstArgs[1], lstArgs[2]);
                return Table(new[] { "nCode", "dLastLogonTime", "nDaysLeft", "sGroupId" }, new[] { arrRetail[0], arrRetail[3], arrRetail[1], arrRetail[2] });
            case "OCProfile.stp_ODINXPlazaInsert":
                objUser["sOCSessionId"] = lstArgs[1];
                return null;
            case "OCProfile.stp_GetLogonResponse":
                object[] arrResponse;
                return Table(new[] { "sTranReqId", "sUserId", "nLogonStatusCode", "sClientCode", "nDaysLeft", "sLogonMessage", "dLastLogonTime" },
                    dictLogonResponses.TryGetValue(lstArgs[0], out arrResponse) ? new[] { arrResponse } : new object[0][]);
            default:
                throw new Exception("Could not find stored procedure '" + strProcedure + "' in database '" + strDatabase + "'.");
        }
    }

    // The rules of both databases and the ODIN server: unknown user, wrong password, password changed (the new one is kept),
    // password expired, about to expire (7 days or less), success. Gives code, days left, group id and the last logon before this one.
    static object[] Authenticate(DataRow objUser, string strPasswordColumn, string strPassword, string strNewPassword)
    {
        string strNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        if (objUser == null)
            return new object[] { (int)eToaLoginResult.USER_NAME_ERROR_CODE, "0", "", strNow };
        int nDays = int.Parse((string)objUser["nDaysToExpiry"]);
        eToaLoginResult eResult = eToaLoginResult.LOGON_SUCCESS_CODE;
        if ((string)objUser[strPasswordColumn] != strPassword)
            eResult = eToaLoginResult.INCORRECT_PASSWORD_ERROR_CODE;
        else if (strNewPassword != "")
        {
            objUser[strPasswordColumn] = strNewPassword;
            objUser["nDaysToExpiry"] = "90"; // a new password runs for 90 days
            eResult = eToaLoginResult.PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE;
        }
        else if (nDays <= 0)
            eResult = eToaLoginResult.PASSWORD_EXPIRED_ERROR_CODE;
        else if (nDays <= 7)
            eResult = eToaLoginResult.ABOUT_TO_EXPIRE_ERROR_CODE;
        object[] arrResult = { (int)eResult, nDays.ToString(), objUser["sGroupId"], objUser["dLastLogonTime"] };
        if (eResult == eToaLoginResult.LOGON_SUCCESS_CODE || eResult == eToaLoginResult.ABOUT_TO_EXPIRE_ERROR_CODE || eResult == eToaLoginResult.PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE)
            objUser["dLastLogonTime"] = strNow;
        return arrResult;
    }

    static DataTable UserTable(DataRow objUser, params string[] arrColumns)
    {
        return Table(arrColumns, objUser == null ? new object[0][] : new[] { arrColumns.Select(c => objUser[c]).ToArray() });
    }

    static DataTable Table(string[] arrColumns, params object[][] arrRows)
    {
        DataTable dt = new DataTable();
        foreach (string strColumn in arrColumns)
            dt.Columns.Add(strColumn);
        foreach (object[] arrRow in arrRows)
            dt.Rows.Add(arrRow);
        return dt;
    }

    // The ODIN server: login requests are 64=101|67=user|68=password[|69=new password]|51=4|391=request id.
    static void ServeQueue(string strPath)
    {
        MessageQueue objQueue = new MessageQueue(strPath) { Formatter = new XmlMessageFormatter(new[] { typeof(string) }) };
        while (true)
        {
            try
            {
                string strRequest = (string)objQueue.Receive(TimeSpan.FromSeconds(1)).Body;
                Dictionary<string, string> dictFields = strRequest.Split('|').Select(f => f.Split(new[] { '=' }, 2)).ToDictionary(f => f[0], f => f[1]);
                string strNewPassword;
                dictFields.TryGetValue("69", out strNewPassword);
                lock (objLock)
                {
                    object[] arrResult = Authenticate(dtUsers.Rows.Find(dictFields["67"]), "sOCPassword", CommonMethods.Encrypting(dictFields["68"]),
                        strNewPassword == null ? "" : CommonMethods.Encrypting(strNewPassword));
                    dictLogonResponses[dictFields["391"]] = new[] { dictFields["391"], dictFields["67"], arrResult[0], arrResult[2], arrResult[1],
                        ((eToaLoginResult)arrResult[0]).ToString(), arrResult[3] };
                }
            }
            catch (MessageQueueException)
            {
                // nothing queued
            }
            catch (Exception ex)
            {
                Console.WriteLine("Login request not understood: " + ex.Message);
            }
        }
    }

    // SQL Server's side of TDS: PRELOGIN, LOGIN7 and SQL batches.
    static void Serve(TcpClient objClient)
    {
        using (objClient)
        {
            NetworkStream objStream = objClient.GetStream();
            string strDatabase = "";
            byte[] arrMessage;
            byte nType;
            try
            {
                while ((arrMessage = ReadMessage(objStream, out nType)) != null)
                {
                    // Any other message type is read and dropped without a reply, so a client that
                    // sends one, such as a parameterized command, waits for an answer that SQL
                    // Server would give.
                    if (nType == 0x12)
                        Send(objStream, new byte[] { 0x00, 0, 16, 0, 6, 0x01, 0, 22, 0, 1, 0x04, 0, 23, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00 });
                    else if (nType == 0x10)
                    {
                        // Only the database name is read from the login; the user name and
                        // password are never checked, so any login succeeds, unlike SQL Server,
                        // which rejects credentials it does not know.
                        strDatabase = Encoding.Unicode.GetString(arrMessage, BitConverter.ToUInt16(arrMessage, 68), BitConverter.ToUInt16(arrMessage, 70) * 2);
                        Send(objStream, Tokens(w =>
                        {
                            w.Write((byte)0xAD);
                            w.Write((ushort)(1 + 4 + 1 + 2 * 8 + 4));
                            w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                            WriteBVarChar(w, "StandIn!");
                            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
                            WriteDone(w, 0, 0);
                        }));
                    }
                    else if (nType == 0x01)
                        Send(objStream, RunBatch(strDatabase, arrMessage));
                }
            }
            catch (IOException)
            {
                // the client has gone
            }
        }
    }

    static byte[] RunBatch(string strDatabase, byte[] arrMessage)
    {
        int nHeaders = BitConverter.ToInt32(arrMessage, 0);
        string strSql = Encoding.Unicode.GetString(arrMessage, nHeaders, arrMessage.Length - nHeaders);
        try
        {
            Match objExec = Regex.Match(strSql, @"^\s*exec\s+(\w+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Only Exec batches are run; any other SQL comes back as an error, where SQL Server
            // would run it.
            if (!objExec.Success)
                throw new Exception("Only Exec batches are served: " + strSql);
            List<string> lstArgs = Regex.Matches(objExec.Groups[2].Value, @"'((?:[^']|'')*)'|(-?\d+)").Cast<Match>()
                .Select(a => a.Groups[1].Success ? a.Groups[1].Value.Replace("''", "'") : a.Groups[2].Value).ToList();
            DataTable dt;
            // One lock makes batches from all connections, and the queue reader, run one at a
            // time, unlike SQL Server, which runs sessions concurrently.
            lock (objLock)
                dt = Execute(strDatabase, objExec.Groups[1].Value, lstArgs);
            return Tokens(w =>
            {
                if (dt == null)
                {
                    WriteDone(w, 0, 0);
                    return;
                }
                w.Write((byte)0x81);
                w.Write((ushort)dt.Columns.Count);
                foreach (DataColumn objColumn in dt.Columns)
                {
                    w.Write(new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                    WriteBVarChar(w, objColumn.ColumnName);
                }
                foreach (DataRow objRow in dt.Rows)
                {
                    w.Write((byte)0xD1);
                    foreach (object objValue in objRow.ItemArray)
                    {
                        byte[] arrValue = objValue == DBNull.Value ? null : Encoding.Unicode.GetBytes(objValue.ToString());
                        w.Write((ushort)(arrValue == null ? 0xFFFF : arrValue.Length));
                        if (arrValue != null)
                            w.Write(arrValue);
                    }
                }
                WriteDone(w, 0x10, dt.Rows.Count);
            });
        }
        catch (Exception ex)
        {
            return Tokens(w =>
            {
                w.Write((byte)0xAA);
                w.Write((ushort)(4 + 1 + 1 + 2 + 2 * ex.Message.Length + 1 + 2 * 7 + 1 + 4));
                w.Write(50000);
                w.Write(new byte[] { 1, 16 });
                w.Write((ushort)ex.Message.Length);
                w.Write(Encoding.Unicode.GetBytes(ex.Message));
                WriteBVarChar(w, "StandIn");
                WriteBVarChar(w, "");
                w.Write(1);
                WriteDone(w, 0x02, 0);
            });
        }
    }

    static byte[] Tokens(Action<BinaryWriter> actWrite)
    {
        MemoryStream objBuffer = new MemoryStream();
        actWrite(new BinaryWriter(objBuffer));
        return objBuffer.ToArray();
    }

    static void WriteBVarChar(BinaryWriter w, string strText)
    {
        w.Write((byte)strText.Length);
        w.Write(Encoding.Unicode.GetBytes(strText));
    }

    static void WriteDone(BinaryWriter w, ushort nStatus, long nRows)
    {
        w.Write((byte)0xFD);
        w.Write(nStatus);
        w.Write((ushort)0xC1);
        w.Write(nRows);
    }

    // A message: packets of an 8-byte header (type, status, big-endian length) until one whose status ends the message.
    static byte[] ReadMessage(Stream objStream, out byte nType)
    {
        MemoryStream objMessage = new MemoryStream();
        byte[] arrHeader = new byte[8];
        do
        {
            byte[] arrBody;
            if (!ReadFull(objStream, arrHeader) || !ReadFull(objStream, arrBody = new byte[(arrHeader[2] << 8 | arrHeader[3]) - 8]))
            {
                nType = 0;
                return null;
            }
            objMessage.Write(arrBody, 0, arrBody.Length);
        } while ((arrHeader[1] & 0x01) == 0);
        nType = arrHeader[0];
        return objMessage.ToArray();
    }

    static bool ReadFull(Stream objStream, byte[] arrBuffer)
    {
        for (int nRead = 0, n; nRead < arrBuffer.Length; nRead += n)
            if ((n = objStream.Read(arrBuffer, nRead, arrBuffer.Length - nRead)) == 0)
                return false;
        return true;
    }

    // Server messages go out as type 0x04, in packets of at most 4096 bytes.
    static void Send(Stream objStream, byte[] arrMessage)
    {
        int nOffset = 0;
        do
        {
            int nLength = Math.Min(4088, arrMessage.Length - nOffset);
            bool bLast = nOffset + nLength == arrMessage.Length;
            objStream.Write(new byte[] { 0x04, (byte)(bLast ? 1 : 0), (byte)((nLength + 8) >> 8), (byte)(nLength + 8), 0, 0, 1, 0 }, 0, 8);
            objStream.Write(arrMessage, nOffset, nLength);
            nOffset += nLength;
        } while (nOffset < arrMessage.Length);
    }
}
