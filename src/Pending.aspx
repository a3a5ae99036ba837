<%@ Page Title="Pending" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Pending.aspx.cs" Inherits="telraria.Pending" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Table ID="tbldownload" runat="server">
        <asp:TableRow BackColor="#D1DDF1">
            <asp:TableCell><asp:Button ID="btnprev" runat="server" Text="Previous" OnClick="btnprev_Click" /></asp:TableCell>
            <asp:TableCell><asp:Button ID="btnnext" runat="server" Text="Next" OnClick="btnnext_Click" /></asp:TableCell>
            <asp:TableCell><asp:Button ID="cmddownload" runat="server" Text="Create PDF" OnClick="cmddownload_Click" /></asp:TableCell>
            <asp:TableCell><asp:Label ID="lbldownload" runat="server" /></asp:TableCell>
            <asp:TableCell><asp:LinkButton ID="UpdateStatus" runat="server" Text="Change compensation status" OnClick="UpdateStatus_Click" /></asp:TableCell>
            <asp:TableCell><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/PendingAll.aspx" Text="All pending claimants" /></asp:TableCell>
        </asp:TableRow>
    </asp:Table>
    <asp:TextBox ID="txtId" runat="server" />
    <asp:Label ID="lblView" runat="server" />
</asp:Content>
