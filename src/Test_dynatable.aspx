<%@ Page Title="Test" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Test_dynatable.aspx.cs" Inherits="telraria.Test_dynatable" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:TextBox ID="jsvill" runat="server" style="display:none" />
    <table>
        <tr bgcolor="#D1DDF1"><td>Text:</td><td><input type="text" name="txt1" id="txt1" /></td></tr>
        <tr bgcolor="#EFF3FB"><td>Country:</td><td><input type="text" name="country" id="country" /></td></tr>
        <tr bgcolor="#D1DDF1"><td>Village:</td><td><select name="example-select" id="example-select"></select></td></tr>
        <tr><td colspan="2">
            <asp:Button ID="Button1" runat="server" Text="Show text" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="Show village" OnClick="Button2_Click" />
        </td></tr>
    </table>
    <asp:Label ID="Label1" runat="server" />
    <script type="text/javascript">
        var names = document.getElementById('<%= jsvill.ClientID %>').value.split('|');
        var sel = document.getElementById('example-select');
        for (var i = 0; i < names.length; i++) {
            if (names[i] != '') {
                var o = document.createElement('option');
                o.value = names[i];
                o.text = names[i];
                sel.appendChild(o);
            }
        }
    </script>
</asp:Content>
