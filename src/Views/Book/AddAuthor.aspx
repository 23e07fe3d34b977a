<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<% using (Html.BeginForm()) { %>FirstName <%: Html.TextBox("FirstName") %> LastName <%: Html.TextBox("LastName") %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
