/*
 * Reads the file service's settings from appSettings and builds the root URL of the site that is
 * handling the current request. The settings are read again on every access, so a missing key
 * gives null rather than an error.
 */
namespace VALRELIO.Services.FileService
{
    using System;
    using System.Configuration;
    using System.Web;

    /// <summary>
    /// 文件服务的配置 (web.config 的 appSettings).
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// 文件服务器的完整根地址.
        /// </summary>
        public static string FileServerFullWebRootURL
        {
            get { return ConfigurationManager.AppSettings["FileServerFullWebRootURL"]; }
        }

        /// <summary>
        /// 文件服务器的 GUID.
        /// </summary>
        public static string FileServerGUID
        {
            get { return ConfigurationManager.AppSettings["FileServerGUID"]; }
        }

        /// <summary>
        /// 下载权限密钥的算法.
        /// </summary>
        public static string FileServerDownloadPermissionKeyAlgo
        {
            get { return ConfigurationManager.AppSettings["FileServerDownloadPermissionKeyAlgo"]; }
        }

        /// <summary>
        /// 当前请求的站点根地址, 以 / 结尾.
        /// </summary>
        /// <returns>根地址</returns>
        public static string GetCurrentWebServerRootUrl()
        {
            // This needs an active HTTP request, because HttpContext.Current is null outside one.
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.GetLeftPart(UriPartial.Authority) + request.ApplicationPath.TrimEnd('/') + "/";
        }
    }
}
