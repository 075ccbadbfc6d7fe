/*
 * Drives the login page through Site, with a new cookie jar for each visit, and checks which
 * inputs and link rows each served site renders and where the Clear button sends the browser. Rows
 * are matched by their rendered client ids, so renaming a row control or moving it out of the
 * content placeholder breaks these checks.
 */
using System.Net;
using Xunit;

public class LoginPageTests
{
    [Fact]
    public void PageShowsItsFormAndTheLinkRowsThatTheSettingsAllow()
    {
        string strPage = new Site().Open("");
        Assert.Contains("name=\"ctl00$ContentPlaceHolder1$txtClientID\"", strPage);
        Assert.Contains("type=\"password\"", strPage);
        Assert.Contains("id=\"ctl00_ContentPlaceHolder1_trForgotPwd\"", strPage);
        Assert.Contains("id=\"ctl00_ContentPlaceHolder1_trNewRegistration\"", strPage);

        // The noreg/ site keeps the forgot-password row but leaves out the new-registration row.
        strPage = new Site().Open("noreg/");
        Assert.Contains("trForgotPwd", strPage);
        Assert.DoesNotContain("trNewRegistration", strPage);

        // The odin/ site still shows the form but leaves out both link rows.
        strPage = new Site().Open("odin/");
        Assert.Contains("txtClientID", strPage);
        Assert.DoesNotContain("trForgotPwd", strPage);
        Assert.DoesNotContain("trNewRegistration", strPage);
    }

    [Fact]
    public void ClearSendsTheBrowserBackToTheLoginPage()
    {
        Site objSite = new Site();
        objSite.Click("", "btnClear", "Clear", "ALICE", "", "");
        // Site does not follow redirects, so the 302 Found and its Location header can be read
        // directly.
        Assert.Equal(HttpStatusCode.Found, objSite.Response.StatusCode);
        Assert.EndsWith("/frmLogin.aspx", objSite.Response.Headers.Location.ToString());
    }
}
