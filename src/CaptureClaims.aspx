<%@ Page Title="Add claims" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CaptureClaims.aspx.cs" Inherits="telraria.CaptureClaims" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:TextBox ID="jsown" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsproj" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jscrop" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstree" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstproj" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="hiddenid" runat="server" style="display:none" />

    <table>
        <tr bgcolor="#D1DDF1">
            <td>ID number:</td>
            <td><asp:TextBox ID="idtxt" runat="server" /></td>
            <td><asp:Button ID="btnload" runat="server" Text="Load" OnClick="btnload_Click" /></td>
        </tr>
    </table>
    <asp:Label ID="lblpersonalinfo" runat="server" />
    <asp:Label ID="lblInfoPhoto" runat="server" />

    <asp:Panel ID="Panel4" runat="server">
        <h3>Trees</h3>
        <input type="checkbox" name="notree" id="notree" /><label for="notree">No trees</label>
        <table id="treerows">
            <tr bgcolor="#D1DDF1"><td>Tree</td><td>Number</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td></td></tr>
        </table>
        <input type="button" value="Add tree" onclick="addTreeRow()" />
    </asp:Panel>

    <asp:Panel ID="Panel5" runat="server">
        <h3>Fields</h3>
        <input type="checkbox" name="nofield" id="nofield" /><label for="nofield">No fields</label>
        <table id="fieldrows">
            <tr bgcolor="#D1DDF1"><td>Ownership</td><td>Dimension</td><td>Cultivated in the last 12 months</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td>Crop 1</td><td>Crop 2</td><td>Crop 3</td><td>Crop 4</td><td></td></tr>
        </table>
        <input type="button" value="Add field" onclick="addFieldRow()" />
    </asp:Panel>

    <asp:Panel ID="Panel6" runat="server">
        <h3>Further information</h3>
        <table>
            <tr bgcolor="#D1DDF1"><td>Other Fields/Trees Unresearched?</td><td><input type="checkbox" name="CheckUnresearched" id="CheckUnresearched" /></td></tr>
            <tr bgcolor="#EFF3FB"><td>Location:</td><td><input type="text" name="txtLocation" id="txtLocation" /></td></tr>
            <tr bgcolor="#D1DDF1"><td>Respondant Comments:</td><td><textarea name="txtRespCom" id="txtRespCom" rows="3" cols="40"></textarea></td></tr>
            <tr bgcolor="#EFF3FB"><td>Fieldworker Comments:</td><td><textarea name="txtFieldCom" id="txtFieldCom" rows="3" cols="40"></textarea></td></tr>
        </table>
    </asp:Panel>

    <asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Label ID="Label1" runat="server" />

    <script type="text/javascript" src="rows.js"></script>
</asp:Content>
