<%@ Page Inherits="System.Web.Mvc.ViewPage<Book>" %>
<p><%: Model.Title %><%: ViewData["DeleteError"] %></p>
<% using (Html.BeginForm()) { %><input type="submit" name="ConfirmButton" value="Delete" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
