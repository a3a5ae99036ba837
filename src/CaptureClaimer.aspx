<%@ Page Title="Capture claimant" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CaptureClaimer.aspx.cs" Inherits="telraria.CaptureClaimer" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <asp:TextBox ID="jsvill" runat="server" style="display:none" />
    <asp:TextBox ID="jsint" runat="server" style="display:none" />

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
                <td>Supervisor present:</td>
                <td><select name="DropDownSupervisor" id="DropDownSupervisor"><option value="No">No</option><option value="Yes">Yes</option></select></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td></td><td></td>
                <td>Chief present:</td>
                <td><select name="DropDownChef" id="DropDownChef"><option value="No">No</option><option value="Yes">Yes</option></select></td>
            </tr>
        </table>
        <span id="idwarning" style="color:Red"></span>
    </asp:Panel>

    <h3>Photo of the household head</h3>
    <asp:Panel ID="Panel1" runat="server">
        <asp:FileUpload ID="fileUploader" runat="server" />
        <asp:Button ID="serverbutton" runat="server" Text="Save" OnClick="serverbutton_Click" />
        <asp:Label ID="Label1" runat="server" />
    </asp:Panel>

    <script type="text/javascript" src="rows.js"></script>
    <script type="text/javascript">
        fillList(document.getElementById('DropDownVillage'), '<%= jsvill.ClientID %>');
        fillList(document.getElementById('DropDownInterviewer'), '<%= jsint.ClientID %>');
    </script>
</asp:Content>
