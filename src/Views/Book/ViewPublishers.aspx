<%@ Page Inherits="System.Web.Mvc.ViewPage<IEnumerable<Publisher>>" %>
<% foreach (var publisher in Model) { %><p><%: publisher.Name %></p><% } %>
<%: Html.ActionLink("AddPublisher", "AddPublisher") %> <%: Html.ActionLink("Books", "Index") %>
