<%@ Application Inherits="testBooksDb.MvcApplication" %>
