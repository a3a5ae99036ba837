<%@ Page Title="Login" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="telraria._Default" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="pnlLogin" runat="server">
        <table>
            <tr bgcolor="#D1DDF1"><td>User name:</td><td><asp:TextBox ID="txtUsername" runat="server" /></td></tr>
            <tr bgcolor="#EFF3FB"><td>Password:</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td colspan="2"><asp:Button ID="cmdLogin" runat="server" Text="Log in" OnClick="cmdLogin_Click" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Label ID="lblMessage" runat="server" />
</asp:Content>
