<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<% using (Html.BeginForm()) { %>Name <%: Html.TextBox("Name") %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
