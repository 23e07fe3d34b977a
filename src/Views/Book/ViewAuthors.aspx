<%@ Page Inherits="System.Web.Mvc.ViewPage<IEnumerable<Author>>" %>
<% foreach (var author in Model) { %><p><%: author.FirstName %> <%: author.LastName %></p><% } %>
<%: Html.ActionLink("AddAuthor", "AddAuthor") %> <%: Html.ActionLink("Books", "Index") %>
