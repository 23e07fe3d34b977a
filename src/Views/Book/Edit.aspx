<%@ Page Inherits="System.Web.Mvc.ViewPage<Book>" %>
<% using (Html.BeginForm()) { %>Title <%: Html.TextBox("Title") %> Date <%: Html.TextBox("Date") %> <%: Html.DropDownList(Model.Publisher.Name, (List<SelectListItem>)ViewData["pubs"]) %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
