/*
 * Runs the end-user login page: Page_Load sets client-side key filters and shows or hides the
 * forgot-password and new-registration rows from configuration, and btnLogin_Click looks up the
 * user's category, checks configuration and admin status, then hands off to one of three
 * authentication methods. Each of those methods turns a numeric eToaLoginResult code into a
 * message and a success flag. On success it fills Session keys, records the session through
 * SetSessionID and/or SetOCSessionID, and registers a client-side redirect script. Those helpers
 * and CheckPasswordSettings read Session["UserID"], so they only work after the success branch has
 * written it. Almost every failure is written to LogWriter and swallowed rather than rethrown.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using GenericDBManipulation;
using FT;
using FT.GenericBL;
using FT.iNetNet;
using iNetNetAUTH;

public partial class UserLogin : FT.EndUserDetails.BasePage
{

    /// <summary>
    /// There is no IsPostBack check, so this runs on the first load and on every postback, before
    /// any button handler. The key filters, the focus and the MODE reset are therefore reapplied on
    /// each request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            this.txtClientID.Focus();
            // Wires client-side keypress handlers by name. If the keypress handler returns false,
            // the browser drops the key. The client-ID box also upper-cases its input as the user
            // types.
            this.txtClientID.Attributes.Add("onkeypress", "javascript:ToUpper(); return Text_NumAlphaKeyPress();");
            this.txtPWD.Attributes.Add("onkeypress", "javascript:return Text_NumAlphaKeyPress();");
            this.txtNewPassword.Attributes.Add("onkeypress", "javascript:return Text_NumAlphaKeyPress();");
            this.txtConfirmPassword.Attributes.Add("onkeypress", "javascript:return Text_NumAlphaKeyPress();");
            // Clears the mode on every request. Only a successful login in one of the three submit
            // methods sets it back to "WebAdmin".
            Session["MODE"] = "";
            string strData = "N";
            // The "N" default is overwritten straight away. After trimming and upper-casing, any
            // value other than "Y" counts as direct login and shows the forgot-password row.
            strData = FT.GenericBL.ConfigManager.LOGIN_THROUGH_ODIN_STATUS.Trim().ToUpper();
            if (strData.Trim() == "Y")
            {
                // Login through ODIN Server. Don't show Forgot Password link and New Account link
                trForgotPwd.Visible = false;
                trNewRegistration.Visible = false;
            }
            else
            {
                // Login trough Txnplaza. Show Forgot Password link and New Account link
                trForgotPwd.Visible = true;

                // Case-insensitive: only "OFF" hides the registration row, and any other value
                // shows it.
                if(FT.GenericBL.ConfigManager.UD_NEWREG_LINK.ToString().Trim().ToUpper() == "OFF")
                    trNewRegistration.Visible = false;
                else
                    trNewRegistration.Visible = true;
            }
        }
        catch (Exception ex)
        {
            // Setup failures are only logged. The page still renders, possibly with the rows in
            // their markup defaults.
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "Page_Load", ex.ToString());
        }
    }

    /// <summary>
    /// Control flow: category lookup, then CheckOdinConfiguration, then CheckAdminUser, then a
    /// login-mode switch. In server-login mode a second category lookup chooses between the
    /// queue-based and retail stored-procedure paths; otherwise SubmitLoginToWebAdmin runs. Any
    /// exception is logged and leaves the page without a message.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            // The user ID is upper-cased and trimmed here, and the passwords are trimmed. Every
            // path below therefore sees the password without leading or trailing spaces.
            string strUserID = txtClientID.Text.ToUpper().Trim();
            string strPassword = txtPWD.Text.Trim();
            string strNewPassword = txtNewPassword.Text.Trim();
            // Stays empty when the lookup fails or returns no rows. In that case
            // Session["Category"] is not written and keeps any earlier value.
            string strUserCategory = "";
            int iCode = 0;
            String strErrorMsg = "";
            String strSql = "";

            //Get Category
            strSql = "Exec stp_GetUserDetails '" + EscapeSql(strUserID) + "'";
            DataTable dt = new DataTable();
            // Before login Session["UserID"] is usually absent; Convert.ToString turns null into
            // "", so SetUserInfo is called with an empty ID here.
            DataFetcher dtFetch = new DataFetcher(CommonMethods.SetUserInfo(Convert.ToString(Session["UserID"])).WEBADMINConString);
            dt = dtFetch.ExecuteTable(strSql, ref iCode, ref strErrorMsg, 0);
            dtFetch.CloseConnection();
            // A non-zero iCode means the query failed. The error is logged, but login continues
            // without a category.
            if (iCode == 0)
            {
                if (dt.Rows.Count > 0)
                {
                    strUserCategory = dt.Rows[0]["nCategoryId"].ToString();
                    Session["Category"] = strUserCategory;
                }
            }
            else
            {
                LogWriter.WriteLog("EndUser/frmLogin.aspx", "btnLogin_Click", strErrorMsg);
            }

            // When this returns false, the user never reaches the admin check or any
            // authentication path.
            if (CheckOdinConfiguration())
            {
                // CheckAdminUser returns false only for a category of 0 or on an exception. The
                // rejection clears all four inputs and stops the handler.
                if (!CheckAdminUser(strUserID))
                {
                    System.Type t = this.GetType();
                    // ASP.NET ignores a second registration with the same type and key, so at most
                    // one copy of this alert is emitted per response.
                    ClientScript.RegisterClientScriptBlock(t, "btnLogin_Click", "<script type='text/javascript'>alert('Not a valid user!')</script>");
                    txtClientID.Text = "";
                    txtPWD.Text = "";
                    txtNewPassword.Text = "";
                    txtConfirmPassword.Text = "";
                    return;
                }
                //Check login is through ODIN Server or directly to WEBADMIN DB
                string strData = "N";
                // Re-reads the same setting as Page_Load, so a configuration change between
                // requests takes effect here without a reload.
                strData = FT.GenericBL.ConfigManager.LOGIN_THROUGH_ODIN_STATUS.ToString().Trim().ToUpper();
                if (strData.Trim() == "Y")
                {
                    // Submit Client ID and Password to ODIN Server through MSMQ
                    int nCategory = 1;
                    // iCode is reused as the output of ExecuteScalar, so it is reset first.
                    // nCategory defaults to 1, which means a failed lookup sends the user to the
                    // retail stored-procedure path.
                    iCode = 0;
                    String strOutErrorMsg = "";

                    DataFetcher dtFetch1 = new DataFetcher(CommonMethods.SetUserInfo(strUserID.ToString()).OCProfileDBConString.ToString());
                    strSql = "Exec stp_CheckUserCategory '" + EscapeSql(strUserID.Trim()) + "' ";
                    // If the scalar comes back null, objCategory.ToString() throws, and the outer
                    // catch only logs it.
                    object objCategory = dtFetch1.ExecuteScalar(strSql, ref iCode, ref strOutErrorMsg);
                    if (iCode == 0)
                        nCategory = Convert.ToInt32(objCategory.ToString());
                    else
                    {
                        LogWriter.WriteLog("EndUser/frmLogin.aspx", "btnLogin_Click", strOutErrorMsg);
                        nCategory = 1;
                    }
                    dtFetch1.CloseConnection();

                    // Category 0 goes through the queue-based authentication; every other value
                    // uses stp_AuthenticateRetailUser.
                    if (nCategory == 0)
                        this.SubmitLoginToOCforWebRetailClient(strUserID, strPassword, strNewPassword);
                    else
                        this.SubmitLoginToOCforRetailClient(strUserID, strPassword, strNewPassword);
                }
                else
                {
                    //Call Stored Procedure
                    this.SubmitLoginToWebAdmin(strUserID, strPassword, strNewPassword);
                }
            }
            else
            {
                lblLoginStatus.InnerText = "User Id does not exist in system";
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "btnLogin_Click", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Builds a pipe-separated tag=value request. The user ID, password and new password are
    /// trimmed, and tag 69 is present only when a new password was entered. For example, user " AB1
    /// ", password "x", no new password and request ID "T1" give "64=101|67=AB1|68=x|51=4|391=T1".
    /// Returns "" if anything throws.
    /// </summary>
    private String CreateLoginRequest(string strUserID, string strPassword, string strNewPassword, string strTranReqID)
    {
        string strBuf;
        try
        {
            strBuf = "";
            // Both branches emit the same tags in the same order, apart from the inserted 69
            // field.
            if (strNewPassword.Trim() == "")
            {
                strBuf = "64=101|" +
                                "67=" + strUserID.Trim() + "|" +
                                "68=" + strPassword.Trim() + "|" +
                                "51=4|" +
                                "391=" + strTranReqID;
            }
            else
            {
                strBuf = "64=101|" +
                                "67=" + strUserID.Trim() + "|" +
                                "68=" + strPassword.Trim() + "|" +
                                "69=" + strNewPassword.Trim() + "|" +
                                "51=4" +
                                "|" + "391=" + strTranReqID;
            }
            return strBuf;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "CreateLoginRequest", ex.ToString());
            return "";
        }
    }

    /// <summary>
    /// Queue-based login. The request is sent through ClsNetNetUtility, and the first row of the
    /// returned table supplies the status code, message, client code, days to expiry and last logon
    /// time. Only SetOCSessionID is called on success here; SetSessionID is not. If the table has
    /// no rows, the method returns without changing the page.
    /// </summary>
    private void SubmitLoginToOCforWebRetailClient(string strUserID, string strPassword, string strNewPassword)
    {
        try
        {
            // The request ID is the trimmed user ID, a dash, and the local time to the second. Two
            // submissions by the same user within one second produce the same ID.
            string strTranReqID = strUserID.Trim() + "-" + System.DateTime.Now.ToString("ddMMyyHHmmss");
            //Create Login Request
            string strLoginReqMsg = this.CreateLoginRequest(strUserID, strPassword, strNewPassword, strTranReqID);

            // LOGIN_DBPOLL_COUNT must parse as an integer. Otherwise the FormatException goes to
            // the catch and the login silently does nothing.
            int nOCDbCountToCheck = Convert.ToInt32(ConfigManager.LOGIN_DBPOLL_COUNT.ToString());
            string strAddThreadforDBPolling = ConfigManager.LOGIN_THREAD_STATUS.ToString().Trim();

            ClsNetNetUtility objClsNetNetUtility = new ClsNetNetUtility(CommonMethods.SetUserInfo(strUserID.ToString()).OCProfileDBConString.ToString().Trim());
            // The poll count and thread flag are passed through unchanged, along with the
            // user-specific queue path and the request ID.
            DataTable dtLogonResponse = objClsNetNetUtility.NetNetLiteAuthentication(strLoginReqMsg,
                CommonMethods.SetUserInfo(strUserID.ToString()).OCMsmqpath.Trim(), strTranReqID,
                strUserID, nOCDbCountToCheck, strAddThreadforDBPolling);

            // Logs the raw status code and message before they are interpreted, which helps trace
            // unmapped codes.
            if (dtLogonResponse.Rows.Count > 0)
            {
                LogWriter.WriteLog("EndUser/frmLogin.aspx", "btnLogon_Click --> Login Response from DLL: ",
                    "LogonStatusCode: " + dtLogonResponse.Rows[0]["nLogonStatusCode"].ToString()
                    + " - LogonMessage: " + dtLogonResponse.Rows[0]["sLogonMessage"].ToString()
                 );
            }

            bool bloginSuccess = false;
            int nResponse = 0;
            string OutErrorMsg = "";
            string OutDaysToExpiry = "";
            string OutClientCode = "";
            string Out_LastLogonTime = "";
            string outExpirringInfo = "";
            string outPwdExpInfo = "";
            string outAlreadyLoginInfo = "";
            string strDayPlural = "";

            // Everything that follows, including the label update and any redirect, depends on at
            // least one response row.
            if (dtLogonResponse.Rows.Count > 0)
            {
                nResponse = Convert.ToInt32(dtLogonResponse.Rows[0]["nLogonStatusCode"].ToString());
                OutErrorMsg = dtLogonResponse.Rows[0]["sLogonMessage"].ToString().Trim();
                // Columns are read by ordinal: 4 is days to expiry and 3 is the client code, which
                // later becomes Session["GroupId"].
                OutDaysToExpiry = dtLogonResponse.Rows[0][4].ToString().Trim();
                OutClientCode = dtLogonResponse.Rows[0][3].ToString().Trim();
                // The last logon time is formatted only when column 6 is non-empty and not "0". A
                // DBNull value has an empty string form, so it is skipped. A non-date value
                // throws.
                if (dtLogonResponse.Rows[0][6] != null && dtLogonResponse.Rows[0][6].ToString().Trim() != "" && dtLogonResponse.Rows[0][6].ToString().Trim() != "0")
                    Out_LastLogonTime = Convert.ToDateTime(dtLogonResponse.Rows[0][6]).ToString("MMM dd yyyy hh:mm tt");

                //Fill with the code
                outAlreadyLoginInfo = "";
                outExpirringInfo = "";
                outPwdExpInfo = "";

                strDayPlural = "";

                // An empty expiry value becomes "0"; a non-numeric value makes Convert.ToInt32
                // throw.
                if (OutDaysToExpiry == "") OutDaysToExpiry = "0";

                // Only exactly 1 takes the singular: 1 gives "1 day.", while 0, 5 or a negative
                // number give " days.".
                if (Convert.ToInt32(OutDaysToExpiry) > 0 && Convert.ToInt32(OutDaysToExpiry) < 2)
                    strDayPlural = " day.";
                else
                    strDayPlural = " days.";
                // Five codes set bloginSuccess: LOGON_SUCCESS_CODE, ABOUT_TO_EXPIRE_ERROR_CODE,
                // PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE, PWD_AND_ACCNT_EXPRY_INFO_CODE and
                // ONLY_ACCNT_EXPRY_INFO_CODE. A code with no case leaves the message empty and the
                // flag false, so the user sees a blank label and cleared fields.
                switch (nResponse)
                {
                    case (int)eToaLoginResult.LOGON_SUCCESS_CODE:
                        outAlreadyLoginInfo = "Logon success";
                        bloginSuccess = true;
                        // The message is cleared so that a plain success puts a blank into the
                        // label instead of text.
                        outAlreadyLoginInfo = "";
                        break;
                    case (int)eToaLoginResult.INCORRECT_PASSWORD_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.USER_NAME_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_UNLOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked. Please contact broker";
                        break;
                    case (int)eToaLoginResult.ABOUT_TO_EXPIRE_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ACCOUNT_LOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked due to repeated failures";
                        break;
                    case (int)eToaLoginResult.PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has been successfully changed";
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.PASSWORD_EXPIRED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has expired. Please, change the password.";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_ERROR_CODE:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                    case (int)eToaLoginResult.PASSWORD_WEAK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your new password is rejected by server. Please reset your password";
                        break;
                    case (int)eToaLoginResult.CLIENT_LICENSE_EXCEEDS_ERROR_CODE:
                        outAlreadyLoginInfo = "Client License exceeds. Please contact broker.";
                        break;
                    case (int)eToaLoginResult.INVALID_CONNECTION_TYPE_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Connection Type";
                        break;
                    case (int)eToaLoginResult.INVALID_MOBILE_NUMBER_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Mobile Number";
                        break;
                    case (int)eToaLoginResult.NEWPASS_SAME_AS_OLDPASS_ERROR_CODE:
                        outAlreadyLoginInfo = "New Password cannot be same as previous passwords";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.INVALID_PURGE_VALUE_IN_LOGON_REQ_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Purge value in Logon Request";
                        break;
                    case (int)eToaLoginResult.USER_SUSPENDED_ERROR_CODE:
                        outAlreadyLoginInfo = "User suspended";
                        break;
                    case (int)eToaLoginResult.USER_DELETED_ERROR_CODE:
                        outAlreadyLoginInfo = "User deleted";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_DISABLED_ERROR_CODE:
                        outAlreadyLoginInfo = "Account disabled due to lapse of account expiry date";
                        break;
                    case (int)eToaLoginResult.PWD_AND_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Password as well as account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ONLY_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_NORESPONSE:
                        // For this code, the server's own message text is shown as received.
                        outAlreadyLoginInfo = OutErrorMsg.Trim();
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_ERROR_CODE_100:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                    case (int)eToaLoginResult.ANOTHER_ERROR_MSG_FROM_SERVER:
                        outAlreadyLoginInfo = OutErrorMsg.Trim();
                        break;
                    case (int)eToaLoginResult.LOGIN_ERROR_CODE:
                        outAlreadyLoginInfo = "Failed to Login. Please try after some time. If the problem persists, contact the broker.";
                        break;
                    case (int)eToaLoginResult.LOGON_NO_RESPONSE_ERROR_CODE:
                        outAlreadyLoginInfo = "No response from the server.";
                        break;
                    case (int)eToaLoginResult.GENERAL_INFO_SERVER_MSG:
                        outAlreadyLoginInfo = OutErrorMsg.Trim();
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_ERROR_CODE_10022:
                        // This code deliberately produces no message; it fails with a blank label
                        // like an unmapped code.
                        break;
                }//switch ends

                // Expiry-type messages go to a browser alert instead, so the label is blanked for
                // them as well as for an empty message.
                if (outAlreadyLoginInfo.Trim() == "" || outExpirringInfo.Trim() == "Y")
                    lblLoginStatus.InnerHtml = "&nbsp;";
                else
                    lblLoginStatus.InnerText = outAlreadyLoginInfo;

                System.Type t = this.GetType();
                if (bloginSuccess)
                {
                    if (outExpirringInfo.Trim() == "Y")
                    {
                        // The alert and the redirect use different keys, so both are emitted. The
                        // alert comes first in registration order and blocks until dismissed, then
                        // the redirect runs.
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                    }
                    // The user ID is stored twice: OCSessionId holds the user ID, not the ASP.NET
                    // session ID, which goes into ChkSessionId.
                    Session["UserID"] = strUserID.Trim();
                    Session["OCSessionId"] = strUserID.Trim();
                    Session["ChkSessionId"] = Session.SessionID;
                    Session["GroupId"] = OutClientCode.Trim();
                    Session["LastLogonTime"] = Out_LastLogonTime.Trim();

                    Session["MODE"] = "WebAdmin";
                    // SetOCSessionID reads Session["UserID"], so it must stay after the
                    // assignments above.
                    SetOCSessionID();

                    // A password change made during this login is also pushed, encrypted, to the
                    // WebAdmin store, but only when the login succeeded.
                    if (strNewPassword.Trim() != "")
                        CommonMethods.UpdatePasswordinWebAdmin(strUserID, OutClientCode, CommonMethods.Encrypting(strNewPassword));

                    // If EndUser_StartPage is missing, .Trim() on null throws after the session
                    // has already been filled, and no redirect is registered.
                    string sRedirect = System.Configuration.ConfigurationManager.AppSettings["EndUser_StartPage"].Trim();
                    ClientScript.RegisterClientScriptBlock(t, "Redirect", "<script>window.location.href = '" + sRedirect + "'</script>");
                }
                else
                {
                    // Set only for an expired password or a reused new password. These get an
                    // alert and the label text, which overrides the InnerText assigned above.
                    if (outPwdExpInfo == "Y")
                    {
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                        lblLoginStatus.InnerHtml = outAlreadyLoginInfo;
                    }
                    // Every failed attempt clears all four inputs, including the new and confirm
                    // password fields.
                    txtClientID.Text = "";
                    txtPWD.Text = "";
                    txtNewPassword.Text = "";
                    txtConfirmPassword.Text = "";
                }//else ends
            }//if ends
        }
        catch (Exception ex)
        {
            // Entries from this method are logged under the name "SubmitLoginDetailsToMSMQ", not
            // under the method's own name.
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "SubmitLoginDetailsToMSMQ", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Retail login through stp_AuthenticateRetailUser on the OC profile database. The password and
    /// new password are passed encrypted, and the first row is read by ordinal: 0 code, 1 last
    /// logon, 2 days to expiry, 3 client ID. The outcome handling matches the queue path except for
    /// a shorter code list. On success both SetSessionID and SetOCSessionID run.
    /// </summary>
    private void SubmitLoginToOCforRetailClient(string strUserID, string strPassword, string strNewPassword)
    {
        try
        {
            int nOutCode = 0;
            String strErrorMsg = "";
            bool bloginSuccess = false;
            DataFetcher dtFetch = new DataFetcher(CommonMethods.SetUserInfo(strUserID.ToString()).OCProfileDBConString.ToString());
            DataTable dt = new DataTable();
            string strPwd = CommonMethods.Encrypting(strPassword);
            string strNewPwd = "";

            // An empty new password is sent as "" rather than encrypted, so the procedure can tell
            // that no change was requested.
            if (strNewPassword.Trim() != "")
            {
                strNewPwd = CommonMethods.Encrypting(strNewPassword);
            }

            // Each argument is quoted as a string literal after its single quotes are doubled by
            // EscapeSql.
            String strSql = "Exec stp_AuthenticateRetailUser '" + EscapeSql(strUserID.Trim()) + "','" + EscapeSql(strPwd) + "','" + EscapeSql(strNewPwd) + "' ";
            dt = dtFetch.ExecuteTable(strSql, ref nOutCode, ref strErrorMsg, 0);

            // A zero code with no rows makes dt.Rows[0] throw. The catch below then shows the
            // generic failure text.
            if (nOutCode == 0)
            {
                int nResponse = Convert.ToInt32(dt.Rows[0][0].ToString());
                string OutDaysToExpiry = dt.Rows[0][2].ToString().Trim();
                string OutClientId = dt.Rows[0][3].ToString().Trim();
                string Out_LastLogonTime = "";
                if (dt.Rows[0][1] != null && dt.Rows[0][1].ToString().Trim() != "" && dt.Rows[0][1].ToString().Trim() != "0")
                {
                    Out_LastLogonTime = Convert.ToDateTime(dt.Rows[0][1]).ToString("MMM dd yyyy hh:mm tt");
                }

                //Fill with the code
                string outAlreadyLoginInfo = "";
                string outExpirringInfo = "";
                string outPwdExpInfo = "";
                string strDayPlural = "";

                if (OutDaysToExpiry == "") OutDaysToExpiry = "0";

                if (Convert.ToInt32(OutDaysToExpiry) > 0 && Convert.ToInt32(OutDaysToExpiry) < 2)
                    strDayPlural = " day.";
                else
                    strDayPlural = " days.";

                // Unlike the queue path, this switch has no cases for the server-message,
                // no-response or 100/10022 codes; those fall through as unmapped.
                // ALREADY_LOGGED_IN_NORESPONSE maps to a fixed message instead of the server text.
                switch (nResponse)
                {
                    case (int)eToaLoginResult.LOGON_SUCCESS_CODE:
                        outAlreadyLoginInfo = "Logon success";
                        bloginSuccess = true;
                        outAlreadyLoginInfo = "";
                        break;
                    case (int)eToaLoginResult.INCORRECT_PASSWORD_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.USER_NAME_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_UNLOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked. Please contact broker";
                        break;
                    case (int)eToaLoginResult.ABOUT_TO_EXPIRE_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ACCOUNT_LOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked due to repeated failures";
                        break;
                    case (int)eToaLoginResult.PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has been successfully changed";
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.PASSWORD_EXPIRED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has expired. Please, change the password.";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_ERROR_CODE:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                    case (int)eToaLoginResult.PASSWORD_WEAK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your new password is rejected by server. Please reset your password";
                        break;
                    case (int)eToaLoginResult.CLIENT_LICENSE_EXCEEDS_ERROR_CODE:
                        outAlreadyLoginInfo = "Client License exceeds. Please contact broker.";
                        break;
                    case (int)eToaLoginResult.INVALID_CONNECTION_TYPE_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Connection Type";
                        break;
                    case (int)eToaLoginResult.INVALID_MOBILE_NUMBER_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Mobile Number";
                        break;
                    case (int)eToaLoginResult.NEWPASS_SAME_AS_OLDPASS_ERROR_CODE:
                        outAlreadyLoginInfo = "New Password cannot be same as previous passwords";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.INVALID_PURGE_VALUE_IN_LOGON_REQ_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Purge value in Logon Request";
                        break;
                    case (int)eToaLoginResult.USER_SUSPENDED_ERROR_CODE:
                        outAlreadyLoginInfo = "User suspended";
                        break;
                    case (int)eToaLoginResult.USER_DELETED_ERROR_CODE:
                        outAlreadyLoginInfo = "User deleted";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_DISABLED_ERROR_CODE:
                        outAlreadyLoginInfo = "Account disabled due to lapse of account expiry date";
                        break;
                    case (int)eToaLoginResult.PWD_AND_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Password as well as account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ONLY_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_NORESPONSE:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                }//switch ends

                if (outAlreadyLoginInfo.Trim() == "" || outExpirringInfo.Trim() == "Y")
                    lblLoginStatus.InnerHtml = "&nbsp;";
                else
                    lblLoginStatus.InnerText = outAlreadyLoginInfo;

                System.Type t = this.GetType();
                if (bloginSuccess)
                {
                    if (outExpirringInfo.Trim() == "Y")
                    {
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                    }
                    Session["UserID"] = strUserID.Trim();
                    Session["OCSessionId"] = strUserID.Trim();
                    Session["ChkSessionId"] = Session.SessionID;
                    Session["GroupId"] = OutClientId.Trim();
                    Session["LastLogonTime"] = Out_LastLogonTime.Trim();

                    Session["MODE"] = "WebAdmin";
                    // Both session writers read Session["UserID"] and must follow its assignment.
                    // SetSessionID writes to the WEBADMIN database, and SetOCSessionID writes to
                    // the OC profile database.
                    SetSessionID();
                    SetOCSessionID();

                    if (strNewPassword.Trim() != "")
                        CommonMethods.UpdatePasswordinWebAdmin(strUserID, OutClientId, CommonMethods.Encrypting(strNewPassword));

                    string sRedirect = System.Configuration.ConfigurationManager.AppSettings["EndUser_StartPage"].Trim();
                    ClientScript.RegisterClientScriptBlock(t, "Redirect", "<script>window.location.href = '" + sRedirect + "'</script>");
                }
                else
                {
                    if (outPwdExpInfo == "Y")
                    {
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                        lblLoginStatus.InnerHtml = outAlreadyLoginInfo;
                    }
                    txtClientID.Text = "";
                    txtPWD.Text = "";
                    txtNewPassword.Text = "";
                    txtConfirmPassword.Text = "";
                }//else ends
                dt.Dispose();
            }
            else
            {
                // The user gets a generic message while the database error text goes only to the
                // log.
                lblLoginStatus.InnerText = "Failed to Login. Please try after some time";
                LogWriter.WriteLog("EndUser/frmLogin.aspx", "SubmitLoginToOCforRetailClient", strErrorMsg.Trim());
            }
            dtFetch.CloseConnection();
        }
        catch (Exception ex)
        {
            // Any exception, including parse errors on the returned columns, ends with the same
            // generic message.
            lblLoginStatus.InnerText = "Failed to Login. Please try after some time";
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "SubmitLoginToOCforRetailClient", ex.ToString().Trim());
        }
    } //End of SubmitLoginToOCforRetailClient Method

    /// <summary>
    /// Direct login through stp_AuthenticateWebAdminUser. Columns are read by name (Code,
    /// NoOfDaysForPwdExpiry, GroupId, UserLastLogonTime), and the trailing arguments are fixed
    /// literals. On success it also sets four deployment keys and sends users who have no secret
    /// question to frmPWDSettings.aspx instead of the start page.
    /// </summary>
    private void SubmitLoginToWebAdmin(string strUserID, string strPassword, string strNewPassword)
    {
        try
        {
            int nOutCode = 0;
            String strErrorMsg = "";
            bool bloginSuccess = false;

            // The connection string is chosen from Session["UserID"], which before login is
            // typically empty, not from the ID being authenticated.
            DataFetcher dtFetch = new DataFetcher(CommonMethods.SetUserInfo(Convert.ToString(Session["UserID"])).WEBADMINConString);
            DataTable dt = new DataTable();
            string strPwd = CommonMethods.Encrypting(strPassword);
            string strNewPwd = "";
            if (strNewPassword.Trim() != "")
            {
                strNewPwd = CommonMethods.Encrypting(strNewPassword);
            }

            String strSql = "Exec stp_AuthenticateWebAdminUser '" + EscapeSql(strUserID.Trim()) + "','" + EscapeSql(strPwd) + "','" + EscapeSql(strNewPwd) + "','4','','',0 ";
            dt = dtFetch.ExecuteTable(strSql, ref nOutCode, ref strErrorMsg, 0);

            if (nOutCode == 0)
            {
                // A missing column name throws ArgumentException, which ends in the catch with the
                // generic failure message.
                int nResponse = Convert.ToInt32(dt.Rows[0]["Code"].ToString());
                string OutDaysToExpiry = dt.Rows[0]["NoOfDaysForPwdExpiry"].ToString().Trim();
                string OutClientId = dt.Rows[0]["GroupId"].ToString().Trim();
                string Out_LastLogonTime = "";
                if (dt.Rows[0]["UserLastLogonTime"] != null && dt.Rows[0]["UserLastLogonTime"].ToString().Trim() != "" && dt.Rows[0]["UserLastLogonTime"].ToString().Trim() != "0")
                {
                    Out_LastLogonTime = Convert.ToDateTime(dt.Rows[0]["UserLastLogonTime"]).ToString("MMM dd yyyy hh:mm tt");
                }

                //Fill with the code
                string outAlreadyLoginInfo = "";
                string outExpirringInfo = "";
                string outPwdExpInfo = "";
                string strDayPlural = "";

                if (OutDaysToExpiry == "") OutDaysToExpiry = "0";

                if (Convert.ToInt32(OutDaysToExpiry) > 0 && Convert.ToInt32(OutDaysToExpiry) < 2)
                    strDayPlural = " day.";
                else
                    strDayPlural = " days.";

                switch (nResponse)
                {
                    case (int)eToaLoginResult.LOGON_SUCCESS_CODE:
                        outAlreadyLoginInfo = "Logon success";
                        bloginSuccess = true;
                        outAlreadyLoginInfo = "";
                        break;
                    case (int)eToaLoginResult.INCORRECT_PASSWORD_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.USER_NAME_ERROR_CODE:
                        outAlreadyLoginInfo = "Incorrect Client ID or Password";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_UNLOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked. Please contact broker";
                        break;
                    case (int)eToaLoginResult.ABOUT_TO_EXPIRE_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ACCOUNT_LOCK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your account is locked due to repeated failures";
                        break;
                    case (int)eToaLoginResult.PASSWORD_SUCCESSFULLY_CHANGED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has been successfully changed";
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.PASSWORD_EXPIRED_ERROR_CODE:
                        outAlreadyLoginInfo = "Your password has expired. Please, change the password.";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_ERROR_CODE:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                    case (int)eToaLoginResult.PASSWORD_WEAK_ERROR_CODE:
                        outAlreadyLoginInfo = "Your new password is rejected by server. Please reset your password";
                        break;
                    case (int)eToaLoginResult.CLIENT_LICENSE_EXCEEDS_ERROR_CODE:
                        outAlreadyLoginInfo = "Client License exceeds. Please contact broker.";
                        break;
                    case (int)eToaLoginResult.INVALID_CONNECTION_TYPE_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Connection Type";
                        break;
                    case (int)eToaLoginResult.INVALID_MOBILE_NUMBER_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Mobile Number";
                        break;
                    case (int)eToaLoginResult.NEWPASS_SAME_AS_OLDPASS_ERROR_CODE:
                        outAlreadyLoginInfo = "New Password cannot be same as previous passwords";
                        outPwdExpInfo = "Y";
                        break;
                    case (int)eToaLoginResult.INVALID_PURGE_VALUE_IN_LOGON_REQ_ERROR_CODE:
                        outAlreadyLoginInfo = "Invalid Purge value in Logon Request";
                        break;
                    case (int)eToaLoginResult.USER_SUSPENDED_ERROR_CODE:
                        outAlreadyLoginInfo = "User suspended";
                        break;
                    case (int)eToaLoginResult.USER_DELETED_ERROR_CODE:
                        outAlreadyLoginInfo = "User deleted";
                        break;
                    case (int)eToaLoginResult.ACCOUNT_DISABLED_ERROR_CODE:
                        outAlreadyLoginInfo = "Account disabled due to lapse of account expiry date";
                        break;
                    case (int)eToaLoginResult.PWD_AND_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Password as well as account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ONLY_ACCNT_EXPRY_INFO_CODE:
                        outAlreadyLoginInfo = "Account expires in " + OutDaysToExpiry + strDayPlural;
                        outExpirringInfo = "Y";
                        bloginSuccess = true;
                        break;
                    case (int)eToaLoginResult.ALREADY_LOGGED_IN_NORESPONSE:
                        outAlreadyLoginInfo = "User has already logged in";
                        break;
                }//switch ends

                if (outAlreadyLoginInfo.Trim() == "" || outExpirringInfo.Trim() == "Y")
                    lblLoginStatus.InnerHtml = "&nbsp;";
                else
                    lblLoginStatus.InnerText = outAlreadyLoginInfo;

                System.Type t = this.GetType();
                if (bloginSuccess)
                {
                    if (outExpirringInfo.Trim() == "Y")
                    {
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                    }
                    Session["UserID"] = strUserID.Trim();
                    Session["OCSessionId"] = strUserID.Trim();
                    Session["ChkSessionId"] = Session.SessionID;
                    Session["GroupId"] = OutClientId.Trim();
                    Session["LastLogonTime"] = Out_LastLogonTime.Trim();

                    Session["MODE"] = "WebAdmin";
                    // These four deployment keys are set only on this path; the two OC paths leave
                    // them untouched.
                    Session["PMSDeployment"] = "iNetNet";
                    Session["eIPODeployment"] = "iNetNet";
                    Session["MFDeployment"] = "iNetNet";
                    Session["PGDeployment"] = "iNetNet";

                    SetSessionID();
                    SetOCSessionID();

                    if (!CheckPasswordSettings(strUserID, OutClientId))
                    {
                        ClientScript.RegisterClientScriptBlock(t, "PwdSettings", "<script>alert('" + "Please set the secret question and answer in case you forget password" + "')</script>");

                        // The alert and the redirect are registered under separate keys, so the
                        // alert shows before the browser moves to the settings page.
                        ClientScript.RegisterClientScriptBlock(t, "Redirect", "<script>window.location.href = '" + "frmPWDSettings.aspx" + "'</script>");
                    }
                    else
                    {
                        string sRedirect = System.Configuration.ConfigurationManager.AppSettings["EndUser_StartPage"].Trim();
                        ClientScript.RegisterClientScriptBlock(t, "Redirect", "<script>window.location.href = '" + sRedirect + "'</script>");
                    }
                }
                else
                {
                    if (outPwdExpInfo == "Y")
                    {
                        ClientScript.RegisterClientScriptBlock(t, "ExpiryMsg", "<script>alert('" + outAlreadyLoginInfo + "');</script>");
                        lblLoginStatus.InnerHtml = outAlreadyLoginInfo;
                    }
                    txtClientID.Text = "";
                    txtPWD.Text = "";
                    txtNewPassword.Text = "";
                    txtConfirmPassword.Text = "";
                }//else ends
                dt.Dispose();
            }
            else
            {
                lblLoginStatus.InnerText = "Failed to Login. Please try after some time";
                LogWriter.WriteLog("EndUser/frmLogin.aspx", "SubmitLoginDetails", strErrorMsg.Trim());
            }
            dtFetch.CloseConnection();
        }
        catch (Exception ex)
        {
            lblLoginStatus.InnerText = "Failed to Login. Please try after some time";
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "SubmitLoginDetails", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Records the current ASP.NET session ID against Session["UserID"] through stp_SetSession on
    /// the WEBADMIN database. Errors are logged and not rethrown, so a failure here does not undo
    /// the login.
    /// </summary>
    private void SetSessionID()
    {
        try
        {
            string strSql = "";
            string strUserID = System.Convert.ToString(Session["UserID"]);
            SqlConnection myConnection = new SqlConnection(CommonMethods.SetUserInfo(Convert.ToString(Session["UserID"])).WEBADMINConString);
            myConnection.Open();
            strSql = "Exec stp_SetSession '" + EscapeSql(strUserID.Trim()) + "','" + EscapeSql(Session.SessionID.Trim()) + "'";
            SqlCommand myCommand = new SqlCommand(strSql, myConnection);
            myCommand.ExecuteNonQuery();
            myCommand.Dispose();
            // The connection is closed and disposed only on this normal path; an exception jumps
            // straight to the catch.
            if (myConnection.State != ConnectionState.Closed)
            {
                myConnection.Close();
                myConnection.Dispose();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "SetSessionID", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Calls stp_ODINXPlazaInsert on the OC profile database with the user ID, the ASP.NET session
    /// ID and the group ID. It must run after Session["UserID"] and the group ID have been stored.
    /// </summary>
    private void SetOCSessionID()
    {
        try
        {
            string strSql = "";
            string strUserID = System.Convert.ToString(Session["UserID"]);
            // Reads the "GroupID" key, while the login methods write "GroupId".
            string strGroupId = System.Convert.ToString(Session["GroupID"]);
            SqlConnection myConnection = new SqlConnection(CommonMethods.SetUserInfo(strUserID.ToString()).OCProfileDBConString.ToString());
            myConnection.Open();
            strSql = "Exec stp_ODINXPlazaInsert '" + EscapeSql(strUserID.Trim()) + "','" + EscapeSql(Session.SessionID.Trim()) + "','" + EscapeSql(strGroupId) + "'";
            SqlCommand myCommand = new SqlCommand(strSql, myConnection);
            myCommand.ExecuteNonQuery();
            myCommand.Dispose();
            if (myConnection.State != ConnectionState.Closed)
            {
                myConnection.Close();
                myConnection.Dispose();
            }
        }
        catch (Exception ex)
        {
            // Unlike the rest of this page, entries from this method are logged under
            // "Login.aspx".
            LogWriter.WriteLog("Login.aspx", "SetOCSessionID", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Returns true only when the first column of the first returned row is neither empty nor "0".
    /// No rows, a DBNull question, or an exception all give false. nCode is not checked, so only
    /// the rows decide the result.
    /// </summary>
    private Boolean CheckPasswordSettings(string strUserID, string strGroupId)
    {
        try
        {
            string strSql = "";
            int nCode = 0;
            string strErrorMsg = "";
            DataFetcher dtFetch = new DataFetcher(CommonMethods.SetUserInfo(Convert.ToString(Session["UserID"])).WEBADMINConString);
            DataTable dt = new DataTable();
            strSql = "Exec stp_CheckPasswordSettings '" + EscapeSql(strUserID.Trim()) + "', '" + EscapeSql(strGroupId.Trim()) + "'";
            dt = dtFetch.ExecuteTable(strSql, ref nCode, ref strErrorMsg, 0);
            string Question = "";
            if (dt.Rows.Count > 0)
            {
                Question = Convert.ToString(dt.Rows[0][0]);
                string Answer = Convert.ToString(dt.Rows[0][1]);
            }
            dt.Dispose();
            dtFetch.CloseConnection();
            if (Question == "" || Question == "0")
                return false;
            else
                return true;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "CheckPasswordSettings", ex.ToString().Trim());
            return false;
        }
    }

    /// <summary>
    /// Returns false only when stp_CheckAdminUser yields 0, or when an exception occurs, such as a
    /// null or non-numeric scalar. A failed query leaves nCategory at 1, so the user passes the
    /// check.
    /// </summary>
    private Boolean CheckAdminUser(string strUserID)
    {
        try
        {
            int nCategory = 1;
            int nOutCode = 0;
            String strOutErrorMsg = "";

            DataFetcher dtFetch1 = new DataFetcher(CommonMethods.SetUserInfo(strUserID.Trim()).WEBADMINConString);
            string strSql = "Exec stp_CheckAdminUser '" + EscapeSql(strUserID.Trim()) + "'";
            object objCategory = dtFetch1.ExecuteScalar(strSql, ref nOutCode, ref strOutErrorMsg);
            if (nOutCode == 0)
                nCategory = Convert.ToInt32(objCategory.ToString());
            else
            {
                LogWriter.WriteLog("EndUser/frmLogin.aspx", "CheckAdminUser", strOutErrorMsg);
                nCategory = 1;
            }
            dtFetch1.CloseConnection();

            // Any non-zero category, including negative values, is accepted.
            if (nCategory == 0)
                return false;

            return true;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("EndUser/frmLogin.aspx", "CheckAdminUser", ex.ToString().Trim());
            return false;
        }
    }

    /// <summary>
    /// Passing false to Redirect skips Response.End, so no ThreadAbortException is raised; the rest
    /// of the page lifecycle still runs while the browser receives the redirect.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Clears the label before redirecting, and the redirect reloads frmLogin.aspx fresh.
        this.lblLoginStatus.InnerText = "";
        Response.Redirect("frmLogin.aspx", false);
    }

    /// <summary>
    /// Reads the textbox directly with only Trim, not the upper-cased ID used elsewhere. Returns
    /// false only when OMConString is exactly "". A null OMConString throws here; nothing in this
    /// method catches it, and btnLogin_Click's catch logs it.
    /// </summary>
    public bool CheckOdinConfiguration()
    {
        UserInfo objUserInfo = FT.iNetNet.CommonMethods.SetUserInfo(this.txtClientID.Text.Trim());
        if (objUserInfo.OMConString.ToString() == "")
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted literal in the Exec strings
    /// above; for example, O'NEIL becomes O''NEIL. A null input becomes "".
    /// </summary>
    private static string EscapeSql(string strValue)
    {
        return strValue == null ? "" : strValue.Replace("'", "''");
    }
}
