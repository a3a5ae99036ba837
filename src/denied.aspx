<%@ Page Title="Delete" Language="C#" AutoEventWireup="true" CodeBehind="denied.aspx.cs" Inherits="telraria.denied" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Delete</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr bgcolor="#D1DDF1"><td>ID number:</td><td><asp:TextBox ID="txtid" runat="server" /></td><td><asp:Button ID="cmddeleteid" runat="server" Text="Delete this claimant" OnClick="cmddeleteid_Click" /></td></tr>
        <tr bgcolor="#EFF3FB"><td colspan="3"><asp:Button ID="cmddeleteall" runat="server" Text="Delete all data" OnClick="cmddeleteall_Click" /></td></tr>
    </table>
    <br />
    <asp:Label ID="lbllog" runat="server" />
    </form>
</body>
</html>
