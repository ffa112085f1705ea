/*
 * Gives out attachment data access through IAttachment. Each call returns a new
 * ServerFileAttachment, which keeps no instance state.
 */
namespace VALRELIO.Services.FileService.Core.DAL
{
    /// <summary>
    /// 附件操作工厂.
    /// </summary>
    public static class FileAttachmentFactory
    {
        /// <summary>
        /// 取附件操作对象.
        /// </summary>
        /// <returns>附件操作对象</returns>
        public static IAttachment GetFileAttachment()
        {
            return new ServerFileAttachment();
        }
    }
}
