<%@ Page Title="Capture (grid)" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="AgriCapture.aspx.cs" Inherits="telraria.AgriCapture" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />

    <h3>Household</h3>
    <asp:Panel ID="Panel2" runat="server">
        <asp:Table ID="TblHouseHold" runat="server">
            <asp:TableRow ID="TableRow1" runat="server" BackColor="#D1DDF1">
                <asp:TableCell ID="TableCell1" runat="server">Village:</asp:TableCell>
                <asp:TableCell ID="TableCell2" runat="server"><asp:DropDownList ID="DropDownVillage" runat="server" /></asp:TableCell>
                <asp:TableCell ID="TableCell3" runat="server">Household number:</asp:TableCell>
                <asp:TableCell ID="TableCell4" runat="server"><asp:TextBox ID="txthhnumber" runat="server" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow ID="TableRow2" runat="server" BackColor="#EFF3FB">
                <asp:TableCell ID="TableCell5" runat="server">Household head:</asp:TableCell>
                <asp:TableCell ID="TableCell6" runat="server" ColumnSpan="3"><asp:TextBox ID="txthead" runat="server" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow ID="TableRow3" runat="server" BackColor="#D1DDF1">
                <asp:TableCell ID="TableCell7" runat="server">Interview date (mm/dd/yyyy):</asp:TableCell>
                <asp:TableCell ID="TableCell8" runat="server" ColumnSpan="3">
                    <asp:TextBox ID="txtinterviewdate" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtinterviewdate" Format="MM/dd/yyyy" />
                </asp:TableCell>
            </asp:TableRow>
        </asp:Table>
    </asp:Panel>

    <h3>General information</h3>
    <asp:Panel ID="Panel3" runat="server">
        <asp:Table ID="tblGenInfo" runat="server">
            <asp:TableRow runat="server" BackColor="#D1DDF1">
                <asp:TableCell runat="server">ID number:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtid" runat="server" /></asp:TableCell>
                <asp:TableCell runat="server">First name:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtFirstName" runat="server" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow runat="server" BackColor="#EFF3FB">
                <asp:TableCell runat="server">Middle name:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtMidname" runat="server" /></asp:TableCell>
                <asp:TableCell runat="server">Family name:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtFamname" runat="server" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow runat="server" BackColor="#D1DDF1">
                <asp:TableCell runat="server">Interviewer:</asp:TableCell>
                <asp:TableCell runat="server"><asp:DropDownList ID="DropDownInterviewer" runat="server" /></asp:TableCell>
                <asp:TableCell runat="server"><asp:CheckBox ID="CheckSupervisor" runat="server" Text="Supervisor present" /></asp:TableCell>
                <asp:TableCell runat="server"><asp:CheckBox ID="CheckChef" runat="server" Text="Chief present" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
    </asp:Panel>

    <h3>Fields</h3>
    <asp:Panel ID="Panel4" runat="server">
        <asp:CheckBox ID="chkFields" runat="server" Text="No fields" />
        <asp:GridView ID="FieldDetails" runat="server" AutoGenerateColumns="False" ShowFooter="True"
            OnRowDeleting="FieldDetails_RowDeleting" OnPreRender="FieldDetails_PreRender">
            <HeaderStyle BackColor="#D1DDF1" />
            <RowStyle BackColor="#EFF3FB" />
            <FooterStyle BackColor="#D1DDF1" />
            <Columns>
                <asp:BoundField DataField="RowNumber" HeaderText="Field" />
                <asp:TemplateField HeaderText="Ownership">
                    <ItemTemplate><asp:DropDownList ID="DropOwnership" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Dimension">
                    <ItemTemplate><asp:TextBox ID="txtDimension" runat="server" Columns="8" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Cultivated">
                    <ItemTemplate>
                        <%-- AutoID: the list reads its ticks back by matching the posted names against its client id. --%>
                        <asp:CheckBoxList ID="CheckLast12" runat="server" ClientIDMode="AutoID">
                            <asp:ListItem Value="1">in the last 12 months</asp:ListItem>
                        </asp:CheckBoxList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="GPS North">
                    <ItemTemplate><asp:TextBox ID="txtFGpsN" runat="server" Columns="12" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="GPS East">
                    <ItemTemplate><asp:TextBox ID="txtFGpsE" runat="server" Columns="12" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Project">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropProject" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkDeleteField" runat="server" CommandName="Delete" Text="Remove" /></ItemTemplate>
                    <FooterTemplate><asp:Button ID="ButtonFieldAdd" runat="server" Text="Add field" OnClick="ButtonFieldAdd_Click" /></FooterTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>

        <p><asp:Label ID="CropLabel" runat="server" Text="Crops: one crop row for each field (crop row 1 belongs to field 1, row 2 to field 2, ...)" /></p>
        <asp:GridView ID="CropDetails" runat="server" AutoGenerateColumns="False" ShowFooter="True"
            OnRowDeleting="CropDetails_RowDeleting" OnPreRender="CropDetails_PreRender">
            <HeaderStyle BackColor="#D1DDF1" />
            <RowStyle BackColor="#EFF3FB" />
            <FooterStyle BackColor="#D1DDF1" />
            <Columns>
                <asp:BoundField DataField="RowNumber_" HeaderText="Field" />
                <asp:TemplateField HeaderText="Crop 1">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropCropType" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Crop 2">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropCropType2" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Crop 3">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropCropType3" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Crop 4">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropCropType4" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkDeleteCrop" runat="server" CommandName="Delete" Text="Remove" /></ItemTemplate>
                    <FooterTemplate><asp:Button ID="ButtonCropAdd" runat="server" Text="Add crop row" OnClick="ButtonCropAdd_Click" /></FooterTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>

    <h3>Trees</h3>
    <asp:Panel ID="Panel5" runat="server">
        <asp:CheckBox ID="chkTrees" runat="server" Text="No trees" />
        <asp:GridView ID="TreeDetails" runat="server" AutoGenerateColumns="False" ShowFooter="True"
            OnRowDeleting="TreeDetails_RowDeleting" OnPreRender="TreeDetails_PreRender">
            <HeaderStyle BackColor="#D1DDF1" />
            <RowStyle BackColor="#EFF3FB" />
            <FooterStyle BackColor="#D1DDF1" />
            <Columns>
                <asp:BoundField DataField="Row_Number" HeaderText="No." />
                <asp:TemplateField HeaderText="Tree">
                    <ItemTemplate><asp:DropDownList ID="DropDownTree" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Productive">
                    <ItemTemplate><asp:TextBox ID="txtProductive" runat="server" Columns="6" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="GPS North">
                    <ItemTemplate><asp:TextBox ID="txtGpsNorth" runat="server" Columns="12" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="GPS East">
                    <ItemTemplate><asp:TextBox ID="txtGpsEast" runat="server" Columns="12" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Project">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropProjectTree" runat="server">
                            <asp:ListItem Value="0">none</asp:ListItem>
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkDeleteTree" runat="server" CommandName="Delete" Text="Remove" /></ItemTemplate>
                    <FooterTemplate><asp:Button ID="ButtonAdd" runat="server" Text="Add tree" OnClick="ButtonAdd_Click" /></FooterTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>

    <h3>Further information</h3>
    <asp:Panel ID="Panel6" runat="server">
        <asp:Table ID="tblFurther" runat="server">
            <asp:TableRow runat="server" BackColor="#D1DDF1">
                <asp:TableCell runat="server" ColumnSpan="2"><asp:CheckBox ID="CheckUnresearched" runat="server" Text="Unresearched" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow runat="server" BackColor="#EFF3FB">
                <asp:TableCell runat="server">Location:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtLocation" runat="server" Columns="50" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow runat="server" BackColor="#D1DDF1">
                <asp:TableCell runat="server">Respondent comments:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtRespCom" runat="server" Columns="50" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow runat="server" BackColor="#EFF3FB">
                <asp:TableCell runat="server">Field comments:</asp:TableCell>
                <asp:TableCell runat="server"><asp:TextBox ID="txtFieldCom" runat="server" Columns="50" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
    </asp:Panel>

    <p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Label ID="Label1" runat="server" />
    </p>
</asp:Content>
