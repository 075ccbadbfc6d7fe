/// <summary>The master page of the login pages.</summary>
public class LoginMaster : System.Web.UI.MasterPage
{
}
