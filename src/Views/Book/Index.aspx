<%@ Page Inherits="System.Web.Mvc.ViewPage<IEnumerable<Book>>" %>
<% foreach (var book in Model) { %>
<p><%: book.Title %> <%: book.Date %> <%: book.Publisher.Name %> <%: Html.ActionLink("Details", "Details", new { id = book.BookID }) %> <%: Html.ActionLink("Edit", "Edit", new { id = book.BookID }) %> <%: Html.ActionLink("Delete", "Delete", new { id = book.BookID }) %></p>
<% } %>
<%: Html.ActionLink("Create", "Create") %> <%: Html.ActionLink("Authors", "ViewAuthors") %> <%: Html.ActionLink("Publishers", "ViewPublishers") %> <%: Html.ActionLink("Book authors", "ViewBookAuthors") %>
