<%@ Page Language="C#" Inherits="VALRELIO.Services.FileService.Web.VALRELIOFileAttachmentDemo" %>
<%@ Register Assembly="Ext.Net" Namespace="Ext.Net" TagPrefix="ext" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>文件附件控件Demo</title>
</head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
    </form>
</body>
</html>
