namespace VALRELIO.Services.FileService.Core.DAL
{
    /// <summary>
    /// 附件操作接口.
    /// </summary>
    public interface IAttachment
    {
        /// <summary>
        /// 把临时 TableKey 的附件改到指定 TableKey.
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tempTableKey">临时主键</param>
        /// <param name="tableKey">主键</param>
        /// <returns>0 成功, -1 失败</returns>
        int UpdateFileAttachmentKey(string tableName, string tempTableKey, string tableKey);
    }
}
