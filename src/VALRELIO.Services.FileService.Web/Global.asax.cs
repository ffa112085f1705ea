namespace VALRELIO.Services.FileService.Web
{
    using System;
    using System.Web;
    using VALRELIO.Runtime.Common.Logging;
    using VALRELIO.Services.Lang;

    /// <summary>
    /// Global 的摘要说明
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 当应用程序启动时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Application_Start(object sender, EventArgs e)
        {
            // Logging is set up first, so it is ready before the resource conversion runs. Both
            // steps run once per application start, not per request.
            VALRELIOLogManager.Initialize();
            // In this class the resx-to-script conversion runs only here. A changed resx file
            // reaches the generated script only after the application restarts.
            ResxResourceConvertor.ConvertResxContentToJsFile();
        }

        /// <summary>
        /// 当会话启动时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Session_Start(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 在每个请求的开始时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 在验证传入请求时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 发生未处理错误时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Application_Error(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 在会话结束时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Session_End(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 在应用程序关闭时调用
        /// </summary>
        /// <param name="sender">
        /// 自动传入的参数
        /// </param>
        /// <param name="e">
        /// 自动传入的参数
        /// </param>
        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
