<%@ Page Title="Test 2" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Test_dynatable2.aspx.cs" Inherits="telraria.Test_dynatable2" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <table>
        <tr bgcolor="#D1DDF1"><td>Text:</td><td><input type="text" name="txtb" id="txtb" /></td><td><input type="submit" value="Send" /></td></tr>
    </table>
    <asp:Label ID="Label1" runat="server" />
</asp:Content>
