<%@ Page Title="All pending" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="PendingAll.aspx.cs" Inherits="telraria.PendingAll" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblView" runat="server" />
    <asp:Panel ID="pnlDynamic" runat="server" />
</asp:Content>
