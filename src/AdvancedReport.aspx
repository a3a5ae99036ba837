<%@ Page Title="Village report" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="AdvancedReport.aspx.cs" Inherits="telraria.AdvancedReport" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <table>
        <tr bgcolor="#D1DDF1"><td>Village:</td><td><asp:DropDownList ID="drpVillage" runat="server" /></td></tr>
        <tr bgcolor="#EFF3FB"><td>Exchange rate (FC for 1 $):</td><td><asp:TextBox ID="txtrate" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnsearch" runat="server" Text="Search" OnClick="btnsearch_Click" /></td></tr>
    </table>
    <br />
    <asp:Label ID="lblView" runat="server" />
    <asp:Panel ID="pnlDynamic" runat="server" />
</asp:Content>
