namespace VALRELIO.Services.FileService.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using VALRELIO.Services.Lang;

    /// <summary>
    /// 文件附件控件Demo.
    /// </summary>
    public class VALRELIOFileAttachmentDemo : System.Web.UI.Page
    {
        /// <summary>
        /// Head1，自动生成的页面头部控件。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// ResourceManager1，Ext Net 自动生成的语言控件。
        /// </summary>
        protected Ext.Net.ResourceManager ResourceManager1;
        
        /// <summary>
        /// form1，自动生成的表单控件。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// 执行加载页面时的事件响应函数。
        /// </summary>
        /// <param name="sender">触发该时间的控件对象本身。</param>
        /// <param name="e">事件对象。</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
