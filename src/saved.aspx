<%@ Page Title="Saved" Language="C#" %>
<!DOCTYPE html>
<html>
<body>
    <p>The data was saved.</p>
    <% foreach (string w in (Request["w"] ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) { %>
        <p><%: w %></p>
    <% } %>
</body>
</html>
