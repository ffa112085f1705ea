// Ext.NET 的替身 (stand-in): 这里没有注册源提供 Ext.NET, 只有页面用到的 ResourceManager, 一个普通控件.
namespace Ext.Net
{
    using System.Web.UI;

    /// <summary>
    /// Ext.NET 资源管理控件的替身.
    /// </summary>
    public class ResourceManager : Control
    {
    }
}
