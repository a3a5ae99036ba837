<%@ Page Title="Capture" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CaptureAgri.aspx.cs" Inherits="telraria.CaptureAgri" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <asp:TextBox ID="jsvill" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsint" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsown" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jsproj" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jscrop" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstree" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="jstproj" runat="server" ClientIDMode="Static" style="display:none" />

    <h3>Household</h3>
    <asp:Panel ID="Panel2" runat="server">
        <table>
            <tr bgcolor="#D1DDF1">
                <td>Village:</td><td><select name="DropDownVillage" id="DropDownVillage"></select></td>
                <td>Household number:</td><td><input type="text" name="txthhnumber" id="txthhnumber" onchange="checkId()" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Household head:</td><td colspan="3"><input type="text" name="txthead" id="txthead" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Interview date (mm/dd/yyyy):</td>
                <td colspan="3">
                    <asp:TextBox ID="txtinterviewdate" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtinterviewdate" Format="MM/dd/yyyy" />
                </td>
            </tr>
        </table>
    </asp:Panel>

    <h3>Claimant</h3>
    <asp:Panel ID="Panel3" runat="server">
        <table>
            <tr bgcolor="#D1DDF1">
                <td>ID number:</td><td><input type="text" name="txtid" id="txtid" onchange="checkId()" /></td>
                <td>First name:</td><td><input type="text" name="txtFirstName" id="txtFirstName" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Middle name:</td><td><input type="text" name="txtMidname" id="txtMidname" /></td>
                <td>Family name:</td><td><input type="text" name="txtFamname" id="txtFamname" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Interviewer:</td><td><select name="DropDownInterviewer" id="DropDownInterviewer"></select></td>
                <td>Verified by Fieldwork Supervisor:</td>
                <td><select name="DropDownSupervisor" id="DropDownSupervisor"><option value="No">No</option><option value="Yes">Yes</option></select></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td></td><td></td>
                <td>Verified by Chef de village/Camp:</td>
                <td><select name="DropDownChef" id="DropDownChef"><option value="No">No</option><option value="Yes">Yes</option></select></td>
            </tr>
        </table>
        <span id="idwarning" style="color:Red"></span>
    </asp:Panel>

    <h3>Trees</h3>
    <asp:Panel ID="Panel4" runat="server">
        <input type="checkbox" name="notree" id="notree" /><label for="notree">No trees</label>
        <table id="treerows">
            <tr bgcolor="#D1DDF1"><td>Tree</td><td>Number</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td></td></tr>
        </table>
        <input type="button" value="Add tree" onclick="addTreeRow()" />
    </asp:Panel>

    <h3>Fields</h3>
    <asp:Panel ID="Panel5" runat="server">
        <input type="checkbox" name="nofield" id="nofield" /><label for="nofield">No fields</label>
        <table id="fieldrows">
            <tr bgcolor="#D1DDF1"><td>Ownership</td><td>Dimension</td><td>Cultivated in the last 12 months</td><td>GPS North</td><td>GPS East</td><td>Project/Task</td><td>Crop 1</td><td>Crop 2</td><td>Crop 3</td><td>Crop 4</td><td></td></tr>
        </table>
        <input type="button" value="Add field" onclick="addFieldRow()" />
    </asp:Panel>

    <h3>Further information</h3>
    <asp:Panel ID="Panel6" runat="server">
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
    <script type="text/javascript">
        fillList(document.getElementById('DropDownVillage'), 'jsvill');
        fillList(document.getElementById('DropDownInterviewer'), 'jsint');
    </script>
</asp:Content>
