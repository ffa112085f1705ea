<%@ Application Language="C#" Inherits="VALRELIO.Services.FileService.Web.Global" %>
