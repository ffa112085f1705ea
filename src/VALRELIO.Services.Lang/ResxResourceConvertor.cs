/*
 * Turns each global resx file into a JavaScript file that declares one variable holding its
 * name/value pairs as an object. VALRELIOResourceManager later links these files into pages.
 */
namespace VALRELIO.Services.Lang
{
    using System.IO;
    using System.Linq;
    using System.Web.Hosting;
    using System.Web.Script.Serialization;
    using System.Xml.Linq;

    /// <summary>
    /// 把 resx 资源转成前端用的 js 文件.
    /// </summary>
    public static class ResxResourceConvertor
    {
        /// <summary>
        /// 把 ~/App_GlobalResources/*.resx 写成 ~/Scripts/Lang/同名.js.
        /// </summary>
        public static void ConvertResxContentToJsFile()
        {
            string resxFolder = HostingEnvironment.MapPath("~/App_GlobalResources");
            if (!Directory.Exists(resxFolder))
            {
                // Without the resource folder nothing is written, and the script folder is not
                // created.
                return;
            }

            string jsFolder = HostingEnvironment.MapPath("~/Scripts/Lang");
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            foreach (string resxFile in Directory.GetFiles(resxFolder, "*.resx"))
            {
                string name = Path.GetFileNameWithoutExtension(resxFile);
                // Only data elements are read. A duplicate name makes ToDictionary throw, and a
                // missing value element gives null.
                var entries = XDocument.Load(resxFile).Root.Elements("data").ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
                Directory.CreateDirectory(jsFolder);
                // The variable name is the part before the first dot, so Strings.resx and
                // Strings.en.resx both declare Strings. Existing files are overwritten.
                File.WriteAllText(Path.Combine(jsFolder, name + ".js"), "var " + name.Split('.')[0] + " = " + serializer.Serialize(entries) + ";");
            }
        }
    }
}
