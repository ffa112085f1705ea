/*
 * Serves the file attachment AJAX calls. The type request value selects one of nine operations (1
 * to 8 and 60). Most of them read their inputs from the posted form, call the attachment data
 * layer or FileManager, and write the reply as JavaScript object literal text. Records are
 * addressed by table name and table key, plus a file ID and a view or edit GUID for single files.
 * A status code of 0 from the data layer is reported as success, and any other code as failure. An
 * exception in any branch is caught and returned as a failure reply carrying its message and stack
 * trace.
 */
namespace VALRELIO.Services.FileService.Web.Services.FileService
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Script.Serialization;
    using VALRELIO.Services.FileService.Core.DAL;
    
    /// <summary>
    /// FsAjax 的摘要说明
    /// </summary>
    public class FsAjax : IHttpHandler
    {
        /// <summary>
        /// 处理请求。
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            // A missing or non-numeric number field makes long.Parse throw. Both that and data
            // layer errors fall through to the catch block below, so the caller receives a failure
            // reply instead of an error page.
            try
            {
                // NoCache together with SetNoStore keeps browsers and proxies from reusing an
                // earlier answer, so repeated identical calls such as a type 2 listing reach the
                // server each time.
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);

                //// focus:2010-12-8此句最关键//
                context.Response.Cache.SetNoStore();

                // Replies use unquoted keys and single-quoted strings, so they are JavaScript
                // object literals rather than strict JSON, and are sent as plain text.
                context.Response.ContentType = "text/plain";

                // The branches below are separate if statements, but type holds a single value, so
                // at most one of them runs. A missing or unknown type leaves the body empty.
                if (context.Request["type"] != null)
                {
                    if (context.Request["type"] == "1")
                    {
                        // Type 1 registers a file against a table row. FileID and fileSize must be
                        // numeric strings or long.Parse throws.
                        ServerFileAttachmentInfo info = new ServerFileAttachmentInfo();
                        info.FileID = long.Parse(context.Request.Form["FileID"]);
                        info.TableName = context.Request.Form["tableName"];
                        info.TableKey = context.Request.Form["tableKey"];
                        // A request without appNamespace is filed under VALRELIO.
                        info.AppNamespace = context.Request.Form["appNamespace"] ?? "VALRELIO";
                        info.FileSize = long.Parse(context.Request.Form["fileSize"]);
                        info.FileDesc = context.Request.Form["fileDesc"];
                        info.FileName = context.Request.Form["fileName"];
                        info.ViewGUID = context.Request.Form["viewGuid"];
                        info.EditGUID = context.Request.Form["editGuid"];
                        int intReturn = ServerFileAttachment.InsertFileAttachment(info);
                        if (intReturn == 0)
                        {
                            // The reply echoes the file ID, for example
                            // {success:true,msg:'成功',fileID:42}.
                            context.Response.Write("{success:true,msg:'成功',fileID:" + info.FileID + "}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }

                    if (context.Request["type"] == "2")
                    {
                        // Type 2 reads through the Request indexer, which checks the query string
                        // as well as the form, so this listing also works as a GET.
                        string tableName = context.Request["tableName"];
                        string tableKey = context.Request["tableKey"];
                        List<ServerFileAttachmentInfo> listResult = ServerFileAttachment.GetFileAttachmentInfo(tableName, tableKey);
                        JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
                        string strResult = jsSerializer.Serialize(listResult);
                        // Doubled braces are literal in string.Format, so two attachments give
                        // {total:2,root:[{...},{...}]}. Here root is the JavaScriptSerializer
                        // array of ServerFileAttachmentInfo objects.
                        context.Response.Write(string.Format("{{total:{0},root:{1}}}", listResult.Count, strResult));
                    }

                    if (context.Request["type"] == "3")
                    {
                        // Type 3 removes one attachment, which is identified to the data layer by
                        // table name, table key and file ID together.
                        long fileID = long.Parse(context.Request.Form["FileID"]);
                        string tableName = context.Request.Form["tableName"];
                        string tableKey = context.Request.Form["tableKey"];
                        int intReturn = ServerFileAttachment.DeleteFileAttachment(tableName, tableKey, fileID);
                        if (intReturn == 0)
                        {
                            context.Response.Write("{success:true,msg:'成功'}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }

                    if (context.Request["type"] == "4")
                    {
                        // Type 4 changes only the description of one attachment, addressed the
                        // same way as in type 3.
                        long fileID = long.Parse(context.Request.Form["FileID"]);
                        string tableName = context.Request.Form["tableName"];
                        string tableKey = context.Request.Form["tableKey"];
                        string fileDesc = context.Request.Form["fileDesc"];
                        int intReturn = ServerFileAttachment.UpdateFileAttachment(
                                tableName, tableKey, fileID, fileDesc);
                        if (intReturn == 0)
                        {
                            context.Response.Write("{success:true,msg:'成功'}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }
                    
                    if (context.Request["type"] == "5")//取Guid.
                    {
                        // Type 5 takes no input and returns a fresh GUID in its default hyphenated
                        // form.
                        string guid = Guid.NewGuid().ToString();
                        context.Response.Write("{success:true,msg:'成功',Guid:'" + guid + "'}");
                    }

                    if (context.Request["type"] == "6")//更新临时表TableKey为人工指定TableKey
                    {
                        string tableName = context.Request.Form["tableName"];
                        string tempTableKey = context.Request.Form["tempTableKey"];
                        string tableKey = context.Request.Form["tableKey"];
                        // This branch goes through the IAttachment instance from
                        // FileAttachmentFactory rather than the static ServerFileAttachment
                        // methods.
                        IAttachment objFileAttachment = FileAttachmentFactory.GetFileAttachment();
                        int intReturn = objFileAttachment.UpdateFileAttachmentKey(tableName, tempTableKey, tableKey);
                        if (intReturn == 0)
                        {
                            context.Response.Write("{success:true,msg:'成功'}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }
                    
                    if (context.Request["type"] == "7")
                    {
                        // Type 7 sets a file's active state. bool.Parse accepts only true or false
                        // (in any letter case), and any other value throws into the catch block.
                        bool activeFlag = bool.Parse(context.Request.Form["active"]);
                        long fileID = long.Parse(context.Request.Form["fileID"]);
                        string editGuid = context.Request.Form["editGuid"];
                        int intReturn = FileManager.SetFileActive(activeFlag, fileID, editGuid);
                        if (intReturn == 0)
                        {
                            context.Response.Write("{success:true,msg:'成功'}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }

                    if (context.Request["type"] == "8")//从文件服务器上复制文件时，更新其兄弟服务器的那一份文件记录。
                    {
                        long fileID = long.Parse(context.Request.Form["fileID"]);
                        string viewGuid = context.Request.Form["viewGuid"];

                        // Type 8 loads the existing record by file ID and view GUID and keeps its
                        // other fields. It then swaps in the posted table name, key and namespace,
                        // and inserts the result through the same call as type 1.
                        ServerFileAttachmentInfo newObj = ServerFileAttachment.GetFileAttachmentInfo(fileID, viewGuid);
                        if (newObj != null)
                        {                      
                            newObj.TableName = context.Request.Form["tableName"];
                            newObj.TableKey = context.Request.Form["tableKey"];
                            newObj.AppNamespace = context.Request.Form["appNamespace"] ?? "VALRELIO";
                        }

                        int intReturn = ServerFileAttachment.InsertFileAttachment(newObj);
                        if (intReturn == 0)
                        {
                            context.Response.Write("{success:true,msg:'成功'}");
                        }
                        else
                        {
                            context.Response.Write("{success:false,msg:'失败'}");
                        }
                    }

                    if (context.Request["type"] == "60")//批量获取文件下载URL.
                    {
                        //文件URLList
                        string fileUrlList = "";
                        //直接硬编码，以减少运算量，优化性能.
                        string strOpenBracket = "{";
                        string strCloseBracket = "}";
                        string strMark = ":";
                        string strSplit = ",";

                        //获取每个文件的URL.
                        string[] fileIdArray = context.Request.Form["fileID"].Split('|');
                        // fileID and viewGuid are '|'-separated lists paired by position, so entry
                        // i of one belongs with entry i of the other.
                        string[] viewGuidArray = context.Request.Form["viewGuid"].Split('|');
                        for (int i = 0; i < fileIdArray.Length; i++)
                        {
                            // Empty entries, such as the one after a trailing '|', are skipped.
                            // Files whose URL comes back empty are left out of the reply.
                            if (!string.IsNullOrEmpty(fileIdArray[i]))
                            {
                                long fileId = long.Parse(fileIdArray[i]);
                                string viewGuid = viewGuidArray[i];
                                string url = FileManager.GetFileServiceClientUrls(fileId, viewGuid);

                                if (url != "")
                                {
                                    if (fileUrlList.Length > 0)
                                    {
                                        fileUrlList = fileUrlList + strSplit;
                                    }

                                    // Builds one element by hand: file 12, GUID a and URL u give
                                    // {"fileID":"12","viewGuid":"a","fileUrl":"u"}. A comma is
                                    // placed before every element except the first.
                                    fileUrlList = fileUrlList + strOpenBracket + "\"fileID\"" + strMark + "\"" + fileId + "\"" + strSplit +
                                                                                 "\"viewGuid\"" + strMark + "\"" + viewGuid + "\"" + strSplit +
                                                                                 "\"fileUrl\"" + strMark + "\"" + url + "\"" + strCloseBracket;
                                }
                            }
                        }

                        // When no file produces a URL, the reply is {fileUrlList:[]}.
                        fileUrlList = "[" + fileUrlList + "]";

                        context.Response.Write("{fileUrlList:" + fileUrlList + "}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Quotes get a backslash, and CR and LF become the two-character sequences \r and
                // \n, so the text fits inside the single-quoted msg literal; for example, it's
                // becomes it\'s.
                string strHtmlErrorInfo = ex.Message + "\r\n" + ex.StackTrace;
                strHtmlErrorInfo = strHtmlErrorInfo.Replace("'", "\\'").Replace("\"", "\\\"");
                strHtmlErrorInfo = strHtmlErrorInfo.Replace("\r", "\\r").Replace("\n", "\\n");

                context.Response.Write("{success:false,msg:'" + strHtmlErrorInfo + "'}");
            }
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
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
