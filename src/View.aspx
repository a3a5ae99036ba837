<%@ Page Title="View" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="View.aspx.cs" Inherits="telraria.View" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="tbldownload" runat="server">
        <asp:TableRow BackColor="#D1DDF1">
            <asp:TableCell><asp:Button ID="cmddownload" runat="server" Text="Create PDF" OnClick="cmddownload_Click" /></asp:TableCell>
            <asp:TableCell><asp:Label ID="lbldownload" runat="server" /></asp:TableCell>
            <asp:TableCell><asp:LinkButton ID="updateGPSstatus" runat="server" Text="Update GPS status" OnClick="updateGPSstatus_Click" /></asp:TableCell>
        </asp:TableRow>
    </asp:Table>
    <asp:TextBox ID="txtId" runat="server" />
    <asp:Label ID="lblView" runat="server" />
</asp:Content>
