<%@ Page Title="Maintenance" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Maintenance.aspx.cs" Inherits="telraria.Maintenance" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <table>
        <tr bgcolor="#D1DDF1"><td><asp:Button ID="Button1" runat="server" Text="Rebuild GPS status from trees and fields" OnClick="Button1_Click" /></td></tr>
        <tr bgcolor="#EFF3FB"><td><asp:Label ID="Label1" runat="server" /></td></tr>
        <tr bgcolor="#D1DDF1"><td><asp:Button ID="Button2" runat="server" Text="GPS points held by several IDs" OnClick="Button2_Click" /></td></tr>
        <tr bgcolor="#EFF3FB"><td><asp:Label ID="Label2" runat="server" /></td></tr>
    </table>
</asp:Content>
