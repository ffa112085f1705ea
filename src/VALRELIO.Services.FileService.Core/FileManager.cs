/*
 * Combines the attachment table with configuration. It sets a file's active flag when the file's
 * edit GUID is given, and it builds a download URL only after checking the file's view GUID. The
 * URL points at this application when FileServerInService is true, and at the configured file
 * server otherwise.
 */
namespace VALRELIO.Services.FileService
{
    using System.Configuration;
    using VALRELIO.Services.FileService.Core.DAL;

    /// <summary>
    /// 文件管理.
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// 本应用是否就是文件服务器.
        /// </summary>
        public static bool ServerInService
        {
            // bool.Parse throws when the setting is missing or is anything other than true or
            // false, ignoring case.
            get { return bool.Parse(ConfigurationManager.AppSettings["FileServerInService"]); }
        }

        /// <summary>
        /// 设置文件是否有效.
        /// </summary>
        /// <param name="active">是否有效</param>
        /// <param name="fileID">文件ID</param>
        /// <param name="editGuid">编辑GUID</param>
        /// <returns>0 成功, -1 失败</returns>
        public static int SetFileActive(bool active, long fileID, string editGuid)
        {
            // Only the file ID and edit GUID select the row; the table name and key are not
            // checked. The result is -1 when no row has that pair.
            return ServerFileAttachment.Execute("UPDATE FileAttachment SET Active=? WHERE FileID=? AND EditGUID=?", active, fileID, editGuid);
        }

        /// <summary>
        /// 文件在文件服务器上的地址.
        /// </summary>
        /// <param name="fileID">文件ID</param>
        /// <param name="viewGuid">查看GUID</param>
        /// <returns>地址, 文件不存在时为空串</returns>
        public static string GetFileServiceClientUrls(long fileID, string viewGuid)
        {
            if (ServerFileAttachment.GetFileAttachmentInfo(fileID, viewGuid) == null)
            {
                return "";
            }

            string serverUrl = ServerInService ? Configuration.GetCurrentWebServerRootUrl() : Configuration.FileServerFullWebRootURL;
            return serverUrl + "?fileID=" + fileID + "&viewGuid=" + viewGuid;
        }
    }
}
