<%@ Page Title="Saved" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Confirmation.aspx.cs" Inherits="telraria.Confirmation" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <table>
        <tr bgcolor="#D1DDF1"><td><asp:Label ID="lblInfo" runat="server" /></td></tr>
        <tr bgcolor="#EFF3FB"><td><asp:Label ID="lbladd" runat="server" /></td></tr>
        <tr bgcolor="#EFF3FB"><td>
            <asp:FileUpload ID="fileUploader" runat="server" />
            <asp:Button ID="cmdsavephoto" runat="server" Text="Save photo" OnClick="cmdsavephoto_Click" />
        </td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" /></td></tr>
        <tr><td><asp:LinkButton ID="lnkSkip" runat="server" Text="Skip the photo and capture another household" OnClick="lnkSkip_Click" /></td></tr>
    </table>
</asp:Content>
