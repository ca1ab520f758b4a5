<%@ WebHandler Class="ServiceStackTest.Controllers.ReportsHost" %>
