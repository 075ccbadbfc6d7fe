/*
 * Logs in through Site on the served sites and reads the outcome from the returned page: a script
 * that moves the browser to the start page, an alert, or the text of the login status cell. One
 * test also reads the WEBADMIN database to check the recorded session. A password change lasts
 * beyond its test, so each test that changes one uses a user of its own, and the old password is
 * expected to fail afterwards.
 */
using System.Data;
using GenericDBManipulation;
using Xunit;

/// <summary>The three ways of logging in, on the stand-in's users (stubs/users.txt); each test that changes a user has its own.</summary>
public class LoginTests
{
    const string StartPage = "window.location.href = 'frmHome.aspx'";

    /// <summary>
    /// Takes the text between the status cell's opening tag and the next tag; when that markup is
    /// missing the result is an empty string, so a compare fails on that value instead of throwing.
    /// </summary>
    static string Status(string strPage)
    {
        return System.Text.RegularExpressions.Regex.Match(strPage, "lblLoginStatus\" colspan=\"2\">([^<]*)<").Groups[1].Value;
    }

    [Fact]
    public void WebAdminUserWithSecretQuestionGoesToStartPageAndTheSessionIsRecorded()
    {
        Site objSite = new Site();
        Assert.Contains(StartPage, objSite.Login("", "ALICE", "Alice123"));

        int nCode = 0;
        string strErrorMsg = "";
        // Connects to a fixed local address on port 14330; both session columns of the user's
        // first row must equal the ASP.NET_SessionId cookie that this Site received.
        DataTable dt = new DataFetcher("Data Source=127.0.0.1,14330;Initial Catalog=WEBADMIN;User ID=webadmin;Password=webadmin")
            .ExecuteTable("Exec stp_GetUserDetails 'ALICE'", ref nCode, ref strErrorMsg, 0);
        Assert.Equal(objSite.SessionId(), dt.Rows[0]["sSessionId"]);
        Assert.Equal(objSite.SessionId(), dt.Rows[0]["sOCSessionId"]);
    }

    [Fact]
    public void WebAdminUserWithoutSecretQuestionIsSentToSetIt()
    {
        string strPage = new Site().Login("", "BOB", "Bob12345");
        Assert.Contains("alert('Please set the secret question and answer in case you forget password')", strPage);
        Assert.Contains("window.location.href = 'frmPWDSettings.aspx'", strPage);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        Assert.Equal("Incorrect Client ID or Password", Status(new Site().Login("", "ALICE", "Wrong123")));
    }

    [Fact]
    public void PasswordAboutToExpireLogsInWithItsAlert()
    {
        string strPage = new Site().Login("", "CAROL", "Carol123");
        Assert.Contains("alert('Your password expires in 5 days.')", strPage);
        Assert.Contains(StartPage, strPage);
    }

    [Fact]
    public void ChangedPasswordReplacesTheOldOne()
    {
        // The fourth argument fills both the new and the confirm password fields; after that,
        // fresh Sites find the old password refused and the new one accepted.
        string strPage = new Site().Login("", "DAVE", "Dave1234", "Dave5678");
        Assert.Contains("alert('Your password has been successfully changed')", strPage);
        Assert.Equal("Incorrect Client ID or Password", Status(new Site().Login("", "DAVE", "Dave1234")));
        Assert.Contains(StartPage, new Site().Login("", "DAVE", "Dave5678"));
    }

    [Fact]
    public void RetailClientLogsInThroughOCProfile()
    {
        Assert.Contains(StartPage, new Site().Login("odin/", "ALICE", "Alice123"));
        Assert.Equal("Incorrect Client ID or Password", Status(new Site().Login("odin/", "ALICE", "Wrong123")));
    }

    [Fact]
    public void UnknownOrEmptyOrAdminUserIsRefusedBeforeLoggingIn()
    {
        Assert.Equal("User Id does not exist in system", Status(new Site().Login("", "NOBODY", "Nobody12")));
        // An empty user id gets the same message as an unknown one, while an admin account gets an
        // alert instead of a status text.
        Assert.Equal("User Id does not exist in system", Status(new Site().Login("", "", "")));
        Assert.Contains("alert('Not a valid user!')", new Site().Login("", "ADMIN", "Admin123"));
    }

    [Fact]
    public void WebRetailClientLogsInThroughTheOdinServerQueue()
    {
        Assert.Contains(StartPage, new Site().Login("odin/", "ERIN", "Erin1234"));
        Assert.Contains(StartPage, new Site().Login("odin/", "HENRY", "Henry123")); // no last logon time yet
        Assert.Equal("Incorrect Client ID or Password", Status(new Site().Login("odin/", "ERIN", "Wrong123")));
    }

    [Fact]
    public void PasswordChangedThroughTheOdinServerIsStoredInWebAdmin()
    {
        Assert.Contains("alert('Your password has been successfully changed')", new Site().Login("odin/", "FRANK", "Frank123", "Frank456"));
        // The new password set on odin/ is then checked on the "" site, which logs in against
        // WEBADMIN.
        Assert.Equal("Incorrect Client ID or Password", Status(new Site().Login("", "FRANK", "Frank123")));
        Assert.Contains(StartPage, new Site().Login("", "FRANK", "Frank456"));
    }

    [Fact]
    public void QueueThatNoServerReadsGivesNoResponse()
    {
        // This user's request is never answered, so the page shows the no-response message.
        Assert.Equal("No response from the server.", Status(new Site().Login("odin/", "GHOST", "Ghost123")));
    }
}
