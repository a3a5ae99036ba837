<%@ Page Title="Edit" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="AgriEdit.aspx.cs" Inherits="telraria.AgriEdit" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">

    <asp:Panel ID="Panel2" runat="server">
        <h3>Delete a claimant</h3>
        <asp:Table ID="TblDelete" runat="server">
            <asp:TableRow BackColor="#D1DDF1">
                <asp:TableCell>ID number:</asp:TableCell>
                <asp:TableCell><asp:TextBox ID="idtxt" runat="server" /></asp:TableCell>
                <asp:TableCell><asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click"
                    OnClientClick="return confirm('Delete this claimant with all its trees, fields and photos?');" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
        <asp:Label ID="lblInfo" runat="server" />
    </asp:Panel>

    <asp:Panel ID="Panel4" runat="server">
        <h3>Household head's photo</h3>
        <asp:Table ID="Table1" runat="server">
            <asp:TableRow BackColor="#D1DDF1">
                <asp:TableCell>ID number:</asp:TableCell>
                <asp:TableCell><asp:TextBox ID="txtidphoto" runat="server" /></asp:TableCell>
                <asp:TableCell><asp:Button ID="Button1" runat="server" Text="Find" OnClick="Button1_Click" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
        <asp:Label ID="lblInfoPhoto" runat="server" /><br />
        <asp:Label ID="lblcurrentphoto" runat="server" />
        <asp:Label ID="lbladd" runat="server" />
        <asp:FileUpload ID="fileUploader" runat="server" />
        <asp:Button ID="cmdsavephoto" runat="server" Text="Save photo" OnClick="cmdsavephoto_Click" />
        <asp:Label ID="lblphoto" runat="server" />
    </asp:Panel>

    <asp:Panel ID="Panel1" runat="server">
        <h3>Personal information</h3>
        <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" EnablePageMethods="true" />
        <asp:TextBox ID="jsvill" runat="server" style="display:none" />
        <asp:TextBox ID="jsint" runat="server" style="display:none" />
        <input type="hidden" name="hiddenfield" id="hiddenfield" />
        <input type="hidden" name="hiddenhhn" id="hiddenhhn" />
        <input type="hidden" name="hiddenid" id="hiddenid" />
        <table>
            <tr bgcolor="#D1DDF1">
                <td>Find (ID or household number):</td>
                <td><input type="text" id="search" />
                    <input type="button" value="Load by ID" onclick="loadById()" />
                    <input type="button" value="Load by household number" onclick="loadByHH()" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>ID number:</td>
                <td><input type="text" name="txtid" id="txtid" readonly="readonly" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Household number:</td>
                <td><input type="text" name="txthhnumber" id="txthhnumber" readonly="readonly" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Village:</td>
                <td><select name="DropDownVillage" id="DropDownVillage"></select></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Household head:</td>
                <td><input type="text" name="txthead" id="txthead" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Interview date:</td>
                <td><asp:TextBox ID="txtinterviewdate" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtinterviewdate" Format="MM/dd/yyyy" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Interviewer:</td>
                <td><select name="DropDownInterviewer" id="DropDownInterviewer"></select></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>First name:</td>
                <td><input type="text" name="txtFirstName" id="txtFirstName" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Middle name:</td>
                <td><input type="text" name="txtMidname" id="txtMidname" /></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Family name:</td>
                <td><input type="text" name="txtFamname" id="txtFamname" /></td>
            </tr>
            <tr bgcolor="#D1DDF1">
                <td>Supervised:</td>
                <td><select name="DropDownSupervisor" id="DropDownSupervisor"><option>Yes</option><option>No</option></select></td>
            </tr>
            <tr bgcolor="#EFF3FB">
                <td>Chief:</td>
                <td><select name="DropDownChef" id="DropDownChef"><option>Yes</option><option>No</option></select></td>
            </tr>
            <tr>
                <td colspan="2"><asp:Button ID="Button2" runat="server" Text="Save" OnClick="Button2_Click" /></td>
            </tr>
        </table>
        <span id="loadinfo"></span>
        <asp:Label ID="lblpersonalinfo" runat="server" />
    </asp:Panel>

    <asp:Panel ID="Panel3" runat="server">
        <h3>Trees</h3>
        <asp:Table ID="Table2" runat="server">
            <asp:TableRow BackColor="#D1DDF1">
                <asp:TableCell>ID number:</asp:TableCell>
                <asp:TableCell><asp:TextBox ID="txtidtree" runat="server" /></asp:TableCell>
                <asp:TableCell><asp:Button ID="tree" runat="server" Text="Show trees" OnClick="tree_Click" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
        <asp:Panel ID="pnldynatree" runat="server" />
        <asp:Label ID="disptree" runat="server" /><br />
        <asp:Button ID="addtrees" runat="server" Text="Add trees" OnClick="addtrees_Click" />
    </asp:Panel>

    <asp:Panel ID="Panel5" runat="server">
        <h3>Fields</h3>
        <asp:Table ID="Table3" runat="server">
            <asp:TableRow BackColor="#D1DDF1">
                <asp:TableCell>ID number:</asp:TableCell>
                <asp:TableCell><asp:TextBox ID="txtidfield" runat="server" /></asp:TableCell>
                <asp:TableCell><asp:Button ID="field" runat="server" Text="Show fields" OnClick="field_Click" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
        <asp:Panel ID="pnldynafield" runat="server" />
        <asp:Label ID="dispfield" runat="server" /><br />
        <asp:Button ID="addfields" runat="server" Text="Add fields" OnClick="addfields_Click" />
    </asp:Panel>

    <script type="text/javascript">
        // Fills a drop-down from a "First|A|B|..." list kept in a hidden text box.
        function fillList(listId, boxId) {
            var list = document.getElementById(listId);
            var items = document.getElementById(boxId).value.split('|');
            for (var i = 0; i < items.length; i++) {
                if (items[i] != '') list.options[list.options.length] = new Option(items[i], items[i]);
            }
        }

        function setList(listId, value) {
            var list = document.getElementById(listId);
            list.value = value;
            if (list.value != value) {
                list.options[list.options.length] = new Option(value, value);
                list.value = value;
            }
        }

        function show(text) {
            document.getElementById('loadinfo').innerHTML = text;
        }

        function failed(err) {
            show('<font color="red">Could not load: ' + err.get_message() + '</font>');
        }

        // Fills the form with the claimant of this ID number; mode is "ID" or "HH", the way it was looked up.
        function fillClaimant(id, mode) {
            var put = function (fieldId) { return function (v) { document.getElementById(fieldId).value = v; }; };
            document.getElementById('hiddenfield').value = mode;
            document.getElementById('hiddenid').value = id;
            document.getElementById('txtid').value = id;
            PageMethods.Gethhnum(id, function (hh) {
                document.getElementById('hiddenhhn').value = hh;
                document.getElementById('txthhnumber').value = hh;
            }, failed);
            PageMethods.Gethhhead(id, put('txthead'), failed);
            PageMethods.GetVillage(id, function (v) { setList('DropDownVillage', v); }, failed);
            PageMethods.GetIntDate(id, put('<%= txtinterviewdate.ClientID %>'), failed);
            PageMethods.GetInterviewer(id, function (v) { setList('DropDownInterviewer', v); }, failed);
            PageMethods.Getfirstname(id, put('txtFirstName'), failed);
            PageMethods.Getmiddlename(id, put('txtMidname'), failed);
            PageMethods.Getfamilyname(id, put('txtFamname'), failed);
            PageMethods.Supervised(id, put('DropDownSupervisor'), failed);
            PageMethods.Chiefed(id, put('DropDownChef'), failed);
            // Loaded by ID, the household number may be changed; loaded by household number, the ID may.
            document.getElementById('txtid').readOnly = (mode == 'ID');
            document.getElementById('txthhnumber').readOnly = (mode == 'HH');
            show(mode == 'ID' ? 'Loaded by ID: the household number can be changed.'
                              : 'Loaded by household number: the ID number can be changed.');
        }

        function loadById() {
            var id = document.getElementById('search').value;
            PageMethods.IdinDB(id, function (r) {
                if (r == 'yes') fillClaimant(id, 'ID');
                else show('<font color="red">ID number not in Database</font>');
            }, failed);
        }

        function loadByHH() {
            var hh = document.getElementById('search').value;
            PageMethods.HhinDB(hh, function (r) {
                if (r == 'yes') PageMethods.Getidnum(hh, function (id) { fillClaimant(id, 'HH'); }, failed);
                else show('<font color="red">Household number not in Database</font>');
            }, failed);
        }

        fillList('DropDownVillage', '<%= jsvill.ClientID %>');
        fillList('DropDownInterviewer', '<%= jsint.ClientID %>');
    </script>
</asp:Content>
