<%@ Page Language="C#" Inherits="VALRELIO.Services.FileService.Web.VALRELIOFileAttachmentPanelDemo" %>
<%@ Register Assembly="VALRELIO.Services.Lang" Namespace="VALRELIO.Services.Lang.ExtNet" TagPrefix="gtp" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>文件附件面板控件演示</title>
</head>
<body>
    <form id="form1" runat="server">
        <gtp:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
    </form>
</body>
</html>
