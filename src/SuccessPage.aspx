<%@ Page Title="Saved" Language="C#" MasterPageFile="~/Site.Master" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <p>The data was saved.</p>
    <% foreach (string w in (Request["w"] ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) { %>
        <p><%: w %></p>
    <% } %>
</asp:Content>
