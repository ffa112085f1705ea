/*
 * Extends the page's resource manager control. After its normal output, it writes one script tag
 * for each base language script in ~/Scripts/Lang, choosing the current user's language version
 * when that file exists. ResxResourceConvertor writes these scripts.
 */
namespace VALRELIO.Services.Lang.ExtNet
{
    using System.Globalization;
    using System.IO;
    using System.Web.UI;
    using Ext.Net;

    /// <summary>
    /// 带当前用户语言脚本的资源管理控件.
    /// </summary>
    public class VALRELIOResourceManager : ResourceManager
    {
        /// <summary>
        /// 输出控件, 再为每个 ~/Scripts/Lang 下的语言脚本输出一个 script 标签.
        /// </summary>
        /// <param name="writer">输出</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            string folder = this.Page.Server.MapPath("~/Scripts/Lang");
            if (!Directory.Exists(folder))
            {
                // When the folder is missing, the control's own output has already been written,
                // but no script tags are added.
                return;
            }

            // The user's language ID is turned into a two-letter ISO code; an ID that CultureInfo
            // does not know throws.
            string lang = CultureInfo.GetCultureInfo(LangContext.CurrentUserPreferenceLanguageID).TwoLetterISOLanguageName;
            foreach (string file in Directory.GetFiles(folder, "*.js"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // Names that still contain a dot, such as Strings.en, are language versions and
                // are skipped, so only base names drive the loop.
                if (name.Contains("."))
                {
                    continue;
                }

                string script = name + "." + lang + ".js";
                if (!File.Exists(Path.Combine(folder, script)))
                {
                    // e.g. base Strings with language en tries Strings.en.js and falls back to
                    // Strings.js.
                    script = name + ".js";
                }

                writer.Write("<script type=\"text/javascript\" src=\"" + this.ResolveUrl("~/Scripts/Lang/" + script) + "\"></script>");
            }
        }
    }
}
