namespace VALRELIO.Services.FileService.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using VALRELIO.Services.Lang;
    using VALRELIO.Services.Lang.ExtNet;

    /// <summary>
    /// 文件附件面板控件演示.
    /// </summary>
    public class VALRELIOFileAttachmentPanelDemo : System.Web.UI.Page
    {
        /// <summary>
        /// Head1，自动生成的页面头部控件。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// GTP增强型语言控件。
        /// </summary>
        protected VALRELIOResourceManager ResourceManager1;
        
        /// <summary>
        /// 表单。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// 执行加载页面时的事件响应函数。
        /// </summary>
        /// <param name="sender">触发该时间的控件对象本身。</param>
        /// <param name="e">事件对象。</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every load and sets the language preference to id 9. Any language
            // chosen before is replaced for the requests that follow.
            LangContext.SetCurrentUserPreferenceLanguageID(9);
        }
    }
}
