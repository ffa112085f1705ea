namespace VALRELIO.Services.FileService.Core.DAL
{
    /// <summary>
    /// 附件记录.
    /// </summary>
    public class ServerFileAttachmentInfo
    {
        /// <summary>文件ID.</summary>
        public long FileID { get; set; }

        /// <summary>文件大小.</summary>
        public long FileSize { get; set; }

        /// <summary>业务表名.</summary>
        public string TableName { get; set; }

        /// <summary>业务行主键.</summary>
        public string TableKey { get; set; }

        /// <summary>应用命名空间.</summary>
        public string AppNamespace { get; set; }

        /// <summary>文件描述.</summary>
        public string FileDesc { get; set; }

        /// <summary>文件名.</summary>
        public string FileName { get; set; }

        /// <summary>查看GUID.</summary>
        public string ViewGUID { get; set; }

        /// <summary>编辑GUID.</summary>
        public string EditGUID { get; set; }

        /// <summary>是否有效.</summary>
        public bool Active { get; set; }
    }
}
