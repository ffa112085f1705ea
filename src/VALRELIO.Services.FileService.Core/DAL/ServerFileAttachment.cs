/*
 * Stores attachment records in one SQLite table, reached through the FileService connection
 * string. The static constructor creates the folder and the table before any member runs. The
 * public methods here and FileManager write through Execute and read through Query. Both open a
 * fresh connection for each call and bind the values, in order, to the ? placeholders through
 * Command, so the argument order must match the order of the ? marks in the SQL. Writes return 0
 * when at least one row changed and -1 when none did.
 */
namespace VALRELIO.Services.FileService.Core.DAL
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Web.Hosting;
    using Mono.Data.Sqlite;

    /// <summary>
    /// 附件数据访问 (SQLite, 连接串 FileService).
    /// </summary>
    public class ServerFileAttachment : IAttachment
    {
        /// <summary>
        /// 附件表的列, 与 ServerFileAttachmentInfo 的属性同名同序.
        /// </summary>
        private const string Columns = "FileID,FileSize,TableName,TableKey,AppNamespace,FileDesc,FileName,ViewGUID,EditGUID,Active";

        /// <summary>
        /// 建 App_Data 目录和附件表.
        /// </summary>
        static ServerFileAttachment()
        {
            // CreateDirectory does nothing when the folder already exists, so this is safe to
            // repeat on every app start.
            Directory.CreateDirectory(HostingEnvironment.MapPath("~/App_Data"));
            // IF NOT EXISTS lets this run on every start. The table has no primary key or unique
            // constraint, so the same FileID can appear more than once, and rowid is the only
            // ordering Query can rely on.
            Execute("CREATE TABLE IF NOT EXISTS FileAttachment (FileID INTEGER, FileSize INTEGER, TableName TEXT, TableKey TEXT, AppNamespace TEXT, FileDesc TEXT, FileName TEXT, ViewGUID TEXT, EditGUID TEXT, Active INTEGER)");
        }

        /// <summary>
        /// 新增附件记录.
        /// </summary>
        /// <param name="info">附件记录</param>
        /// <returns>0 成功, -1 失败</returns>
        public static int InsertFileAttachment(ServerFileAttachmentInfo info)
        {
            // A null record counts as failure (-1), and the database is not touched.
            if (info == null)
            {
                return -1;
            }

            // The values follow the order of Columns, so each one lands in the column of the same
            // name.
            return Execute(
                "INSERT INTO FileAttachment (" + Columns + ") VALUES (?,?,?,?,?,?,?,?,?,?)",
                info.FileID, info.FileSize, info.TableName, info.TableKey, info.AppNamespace, info.FileDesc, info.FileName, info.ViewGUID, info.EditGUID, info.Active);
        }

        /// <summary>
        /// 取业务行的附件, 按加入的顺序.
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tableKey">主键</param>
        /// <returns>附件记录</returns>
        public static List<ServerFileAttachmentInfo> GetFileAttachmentInfo(string tableName, string tableKey)
        {
            // A row must match both the table name and the key. When nothing matches, the result
            // is an empty list, not null.
            return Query("TableName=? AND TableKey=?", tableName, tableKey);
        }

        /// <summary>
        /// 按文件ID和查看GUID取附件.
        /// </summary>
        /// <param name="fileID">文件ID</param>
        /// <param name="viewGuid">查看GUID</param>
        /// <returns>附件记录, 没有时为 null</returns>
        public static ServerFileAttachmentInfo GetFileAttachmentInfo(long fileID, string viewGuid)
        {
            // Both the file ID and the view GUID must match, so a wrong GUID looks exactly like a
            // missing file. If the same FileID matches more than once, the first row by rowid
            // wins.
            return Query("FileID=? AND ViewGUID=?", fileID, viewGuid).FirstOrDefault();
        }

        /// <summary>
        /// 删除附件.
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tableKey">主键</param>
        /// <param name="fileID">文件ID</param>
        /// <returns>0 成功, -1 失败</returns>
        public static int DeleteFileAttachment(string tableName, string tableKey, long fileID)
        {
            // All three keys must match. If nothing matches, the result is -1; if several
            // duplicate rows match, all are deleted and the result is 0.
            return Execute("DELETE FROM FileAttachment WHERE TableName=? AND TableKey=? AND FileID=?", tableName, tableKey, fileID);
        }

        /// <summary>
        /// 修改附件描述.
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tableKey">主键</param>
        /// <param name="fileID">文件ID</param>
        /// <param name="fileDesc">描述</param>
        /// <returns>0 成功, -1 失败</returns>
        public static int UpdateFileAttachment(string tableName, string tableKey, long fileID, string fileDesc)
        {
            // SQLite counts a matched row as changed even when the description is the same, so -1
            // here means only that no row matched the three keys.
            return Execute("UPDATE FileAttachment SET FileDesc=? WHERE TableName=? AND TableKey=? AND FileID=?", fileDesc, tableName, tableKey, fileID);
        }

        /// <summary>
        /// 把临时 TableKey 的附件改到指定 TableKey.
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="tempTableKey">临时主键</param>
        /// <param name="tableKey">主键</param>
        /// <returns>0 成功, -1 失败</returns>
        public int UpdateFileAttachmentKey(string tableName, string tempTableKey, string tableKey)
        {
            // One statement moves every row under the temporary key in that table; e.g. three rows
            // all move and the result is 0. If there are no such rows, the result is -1.
            return Execute("UPDATE FileAttachment SET TableKey=? WHERE TableName=? AND TableKey=?", tableKey, tableName, tempTableKey);
        }

        /// <summary>
        /// 执行语句, 参数按 ? 的顺序.
        /// </summary>
        /// <param name="sql">语句</param>
        /// <param name="values">参数</param>
        /// <returns>改了记录为 0, 否则 -1</returns>
        internal static int Execute(string sql, params object[] values)
        {
            // The connection and the command are both disposed when the statement ends, so no
            // connection outlives a call.
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                // The count of affected rows becomes 0 or -1: e.g. 2 rows gives 0 and 0 rows gives
                // -1. SQLite exceptions are not caught here and reach the caller.
                return command.ExecuteNonQuery() > 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// 按条件查附件.
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="values">参数</param>
        /// <returns>附件记录</returns>
        private static List<ServerFileAttachmentInfo> Query(string where, params object[] values)
        {
            List<ServerFileAttachmentInfo> list = new List<ServerFileAttachmentInfo>();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, "SELECT " + Columns + " FROM FileAttachment WHERE " + where + " ORDER BY rowid", values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Columns are read by position, so this depends on the order in Columns. Text
                    // columns use "as string", so a NULL becomes null, while positions 0, 1 and 9
                    // are read with GetInt64 and GetBoolean.
                    list.Add(new ServerFileAttachmentInfo
                    {
                        FileID = reader.GetInt64(0),
                        FileSize = reader.GetInt64(1),
                        TableName = reader[2] as string,
                        TableKey = reader[3] as string,
                        AppNamespace = reader[4] as string,
                        FileDesc = reader[5] as string,
                        FileName = reader[6] as string,
                        ViewGUID = reader[7] as string,
                        EditGUID = reader[8] as string,
                        Active = reader.GetBoolean(9)
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// 打开连接.
        /// </summary>
        /// <returns>连接</returns>
        private static SqliteConnection Open()
        {
            // When there is no FileService entry, the indexer returns null and this line throws.
            SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["FileService"].ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 建带参数的命令.
        /// </summary>
        /// <param name="connection">连接</param>
        /// <param name="sql">语句</param>
        /// <param name="values">参数</param>
        /// <returns>命令</returns>
        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            foreach (object value in values)
            {
                // The parameters have no names and are added in array order, which is how they
                // pair with the ? placeholders. An empty array leaves the command with no
                // parameters.
                command.Parameters.Add(new SqliteParameter { Value = value });
            }

            return command;
        }
    }
}
