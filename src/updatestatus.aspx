<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="updatestatus.aspx.cs" Inherits="telraria.updatestatus" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>GPS status</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="handlepageload" runat="server">
            <asp:Button ID="Button1" runat="server" Text="Show GPS points" OnClick="Button1_Click" />
        </asp:Panel>
        <asp:Label ID="lblView" runat="server" />
        <asp:Panel ID="pnlDynamic" runat="server" />
        <br />
        <asp:LinkButton ID="CloseWindow" runat="server" Text="Close" OnClick="CloseWindow_Click" />
    </form>
    <script type="text/javascript">
        var b = document.getElementById('Button1');
        if (b) b.click();
    </script>
</body>
</html>
