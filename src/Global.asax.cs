namespace ASP
{
    /// <summary>The site's application class, as the page's ApplicationInstance sees it.</summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}

/// <summary>What Global.asax inherits: ASP.NET names the class that it builds from Global.asax ASP.global_asax too.</summary>
public class Global : ASP.global_asax
{
}
