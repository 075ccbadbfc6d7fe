<%@ Page Language="C#" MasterPageFile="~/LoginMaster.master" Inherits="UserLogin" Title="Client Login" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="Security" %>
<asp:Content ID="cntLogin" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td id="lblLoginStatus" runat="server" colspan="2">&nbsp;</td></tr>
        <tr>
            <td><ft:FTWebLiteral ID="FTWebLiteral1" runat="server" Text="Client ID" /></td>
            <td><asp:TextBox ID="txtClientID" runat="server" MaxLength="20" /></td>
        </tr>
        <tr>
            <td><ft:FTWebLiteral ID="FTWebLiteral2" runat="server" Text="Password" /></td>
            <td><asp:TextBox ID="txtPWD" runat="server" TextMode="Password" MaxLength="20" /></td>
        </tr>
        <tr>
            <td><ft:FTWebLiteral ID="FTWebLiteral3" runat="server" Text="New Password" /></td>
            <td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" MaxLength="20" /></td>
        </tr>
        <tr>
            <td><ft:FTWebLiteral ID="FTWebLiteral4" runat="server" Text="Confirm Password" /></td>
            <td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" MaxLength="20" /></td>
        </tr>
        <tr>
            <td colspan="2">
                <ft:FTWebButton ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
                <ft:FTWebButton ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
            </td>
        </tr>
        <tr id="trForgotPwd" runat="server">
            <td colspan="2"><a href="frmForgotPassword.aspx"><ft:FTWebLiteral ID="FTWebLiteral5" runat="server" Text="Forgot Password?" /></a></td>
        </tr>
        <tr id="trNewRegistration" runat="server">
            <td colspan="2"><a href="frmNewRegistration.aspx"><ft:FTWebLiteral ID="FTWebLiteral6" runat="server" Text="New user? Register here" /></a></td>
        </tr>
    </table>
</asp:Content>
