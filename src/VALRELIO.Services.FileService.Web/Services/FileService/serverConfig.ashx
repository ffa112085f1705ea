<%@ WebHandler Language="C#" Class="VALRELIO.Services.FileService.Web.Services.FileService.serverConfig" %>
