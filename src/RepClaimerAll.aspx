<%@ Page Title="All claimants" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RepClaimerAll.aspx.cs" Inherits="telraria.RepClaimerAll" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="tbldownload" runat="server">
        <asp:TableRow BackColor="#D1DDF1">
            <asp:TableCell><asp:Button ID="btnprev" runat="server" Text="Previous" OnClick="btnprev_Click" /></asp:TableCell>
            <asp:TableCell><asp:Button ID="btnnext" runat="server" Text="Next" OnClick="btnnext_Click" /></asp:TableCell>
            <asp:TableCell><asp:Button ID="cmddownload" runat="server" Text="Create PDF" OnClick="cmddownload_Click" /></asp:TableCell>
            <asp:TableCell><asp:Label ID="lbldownload" runat="server" /></asp:TableCell>
            <asp:TableCell><asp:LinkButton ID="updateGPSstatus" runat="server" Text="Update GPS status" OnClick="updateGPSstatus_Click" /></asp:TableCell>
        </asp:TableRow>
    </asp:Table>
    <asp:TextBox ID="txtId" runat="server" />
    <asp:Label ID="lblView" runat="server" />
</asp:Content>
