<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<% using (Html.BeginForm()) { %>Title <%: Html.TextBox("Title") %> Date <%: Html.TextBox("Date") %> <%: Html.DropDownList("PublisherID") %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
