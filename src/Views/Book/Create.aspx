<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<%: Html.ValidationSummary() %><% using (Html.BeginForm()) { %>Title <%: Html.TextBox("Title") %> Date <%: Html.TextBox("Date") %> <%: Html.DropDownList("PublisherID") %> <input type="submit" /><% } %>
<%: Html.ActionLink("Books", "Index") %>
