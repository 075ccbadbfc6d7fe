/*
 * Each instance keeps its own HttpClient and cookie jar, so the session cookie from the GET goes
 * back with the POST, and separate instances are separate sessions. Click first opens the page to
 * read __VIEWSTATE and __EVENTVALIDATION, then posts them back with the filled fields. Response
 * keeps the last reply, so callers can check its status and headers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

/// <summary>A browser on the site that ../run serves at SECURITY_URL: it opens frmLogin.aspx and posts the form back.</summary>
class Site
{
    readonly string strUrl = Environment.GetEnvironmentVariable("SECURITY_URL") ?? "http://127.0.0.1:8080/";
    readonly CookieContainer objCookies = new CookieContainer();
    readonly HttpClient objClient;

    public HttpResponseMessage Response;

    public Site()
    {
        // With redirects off, a 302 comes back as it is and is not followed.
        objClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = objCookies });
    }

    /// <summary>The page under one of the served sites: "" (WEBADMIN), "odin/" or "noreg/".</summary>
    public string Open(string strSite)
    {
        Response = objClient.GetAsync(strUrl + strSite + "frmLogin.aspx").Result;
        return Response.Content.ReadAsStringAsync().Result;
    }

    public string Login(string strSite, string strUserID, string strPassword, string strNewPassword = "")
    {
        return Click(strSite, "btnLogin", "Login", strUserID, strPassword, strNewPassword);
    }

    public string Click(string strSite, string strButton, string strButtonText, string strUserID, string strPassword, string strNewPassword)
    {
        string strPage = Open(strSite);
        // This prefix matches the names that the master page's content placeholder gives the
        // inputs, so the server binds the posted values.
        const string P = "ctl00$ContentPlaceHolder1$";
        Dictionary<string, string> dictForm = new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Hidden(strPage, "__VIEWSTATE"),
            ["__EVENTVALIDATION"] = Hidden(strPage, "__EVENTVALIDATION"),
            [P + "txtClientID"] = strUserID,
            [P + "txtPWD"] = strPassword,
            [P + "txtNewPassword"] = strNewPassword,
            [P + "txtConfirmPassword"] = strNewPassword,
            [P + strButton] = strButtonText
        };
        // Only the named button's key is posted, which is how the page tells which button was
        // clicked.
        Response = objClient.PostAsync(strUrl + strSite + "frmLogin.aspx", new FormUrlEncodedContent(dictForm)).Result;
        return Response.Content.ReadAsStringAsync().Result;
    }

    public string SessionId()
    {
        // Throws if the server has not yet set the session cookie, so it is called only after a
        // request.
        return objCookies.GetCookies(new Uri(strUrl))["ASP.NET_SessionId"].Value;
    }

    static string Hidden(string strPage, string strName)
    {
        // Expects the id attribute just before value; a missing field gives an empty string.
        return Regex.Match(strPage, "id=\"" + strName + "\" value=\"([^\"]*)\"").Groups[1].Value;
    }
}
