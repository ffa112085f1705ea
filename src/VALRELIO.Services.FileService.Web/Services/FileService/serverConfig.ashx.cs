/*
 * Returns the settings a browser client needs to reach the file server, as a parenthesized
 * JavaScript object. The object holds the server URL, the server GUID, a timestamp sent as
 * AuthorizeKey, the user's language ID and the key algorithm. A request with flag=win32Client gets
 * an empty reply instead.
 */
namespace VALRELIO.Services.FileService.Web.Services.FileService
{
    using System;
    using System.Web;
    using VALRELIO.Services.Lang;
        
    /// <summary>
    /// serverConfig 的摘要说明
    /// </summary>
    public class serverConfig : IHttpHandler
    {
        /// <summary>
        /// 处理请求.
        /// </summary>
        /// <param name="context">请求的上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.Cache.SetCacheability(HttpCacheability.NoCache);

            //// focus:2010-12-8此句最关键//
            context.Response.Cache.SetNoStore();

            context.Response.ContentType = "text/plain";
            
            string outFlag = context.Request["flag"];
            // The win32Client check comes before any configuration is read, so that caller
            // receives an empty text/plain body.
            if (!string.IsNullOrEmpty(outFlag) && outFlag == "win32Client")
            {
                return;
            }

            // When FileManager.ServerInService is true, the URL is this web server's own root;
            // otherwise it is the configured file server root URL.
            string strServerUrl = "\"" + (FileManager.ServerInService ? Configuration.GetCurrentWebServerRootUrl() : Configuration.FileServerFullWebRootURL) + "\"";            
            // AuthorizeKey is the server's local time as yyyy-MM-dd HH:mm:ss, with a 24-hour
            // clock.
            string strAuthorizeKey = "\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"";                        
            string strServerGuid = "\"" + Configuration.FileServerGUID + "\"";            
            string strLangId = "\"" + LangContext.CurrentUserPreferenceLanguageID.ToString() + "\"";
            string strKeyAlgo = "\"" + Configuration.FileServerDownloadPermissionKeyAlgo + "\"";
            
            // The surrounding parentheses make the text a JavaScript expression, so when evaluated
            // it reads as an object rather than a block.
            string strJsonObj = "({" + string.Format(
                 "\"ServerUrl\":{0},\"ServerGuid\":{1},\"AuthorizeKey\":{2},\"LangID\":{3},\"KeyAlgo\":{4}"
                , strServerUrl
                , strServerGuid
                , strAuthorizeKey
                , strLangId
                , strKeyAlgo
                 ) + "})";

            context.Response.Write(strJsonObj );
        }

        /// <summary>
        /// 该处理函数是否可以复用.
        /// </summary>
        /// <value>
        /// 默认值为假
        /// </value>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
