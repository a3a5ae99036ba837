<%@ Page Title="Add trees/fields" Language="C#" AutoEventWireup="true" CodeBehind="EditTreesFields.aspx.cs" Inherits="telraria.EditTreesFields" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add trees/fields</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:TextBox ID="jsvill" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsint" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsown" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsproj" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jscrop" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstree" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstproj" runat="server" ClientIDMode="Static" style="display:none" />

    <% if (Request.QueryString["h"] == "f") { %>
    <h3>Add trees to <%: Request.QueryString["id"] %></h3>
    <table id="treerows">
        <tr bgcolor="#D1DDF1"><td>Tree</td><td>Number</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td></td></tr>
    </table>
    <input type="button" value="Add tree" onclick="addTreeRow()" />
    <% } %>
    <% if (Request.QueryString["h"] == "t") { %>
    <h3>Add fields to <%: Request.QueryString["id"] %></h3>
    <table id="fieldrows">
        <tr bgcolor="#D1DDF1"><td>Ownership</td><td>Dimension</td><td>Cultivated in the last 12 months</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td>Crop 1</td><td>Crop 2</td><td>Crop 3</td><td>Crop 4</td><td></td></tr>
    </table>
    <input type="button" value="Add field" onclick="addFieldRow()" />
    <% } %>

    <asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />

    <script type="text/javascript" src="rows.js"></script>
    </form>
</body>
</html>
