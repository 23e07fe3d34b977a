<%@ Page Inherits="System.Web.Mvc.ViewPage<Book>" %>
<p><%: Model.Title %> <%: Model.Date %> <%: ViewData["pub"] %></p>
<% foreach (var author in (List<string>)ViewData["authors"]) { %>
<p><%: author %> <%: Html.ActionLink("remove", "DeleteAuthorBook", new { id = Model.BookID, author = author }) %></p>
<% } %>
<%: Html.ActionLink("add author", "AddAuthorBook", new { id = Model.BookID }) %> <%: Html.ActionLink("Edit", "Edit", new { id = Model.BookID }) %> <%: Html.ActionLink("Books", "Index") %>
