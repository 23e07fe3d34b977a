<%@ Page Inherits="System.Web.Mvc.ViewPage<List<string>>" %>
<% if (Model == null) using (Html.BeginForm()) { %><%: Html.DropDownList("id", (IEnumerable<SelectListItem>)ViewData["BookID"]) %> <input type="submit" /><% } else foreach (var author in Model) { %><p><%: author %></p><% } %>
<%: Html.ActionLink("Books", "Index") %>
