<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<% using (Html.BeginForm()) { %><%: Html.DropDownList("BookID") %> <%: Html.DropDownList("AuthorID") %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
