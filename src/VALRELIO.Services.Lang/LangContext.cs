namespace VALRELIO.Services.Lang
{
    using System.Web;

    /// <summary>
    /// 当前用户的语言 (Windows LCID: 9 英文, 4 简体中文).
    /// </summary>
    public static class LangContext
    {
        /// <summary>
        /// 保存语言的 Cookie 名.
        /// </summary>
        private const string CookieName = "LangID";

        /// <summary>
        /// 当前用户的语言: 本请求设置的, 否则请求的 Cookie, 否则 4.
        /// </summary>
        public static int CurrentUserPreferenceLanguageID
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // A value set earlier in this request wins over the older cookie the request still
                // carries.
                object langId = context.Items[CookieName];
                if (langId != null)
                {
                    // The setter below stores a boxed int, so this unboxing cast holds.
                    return (int)langId;
                }

                HttpCookie cookie = context.Request.Cookies[CookieName];
                int cookieLangId;
                // A missing or non-numeric cookie falls back to 4; any other integer is returned
                // unchecked.
                return cookie != null && int.TryParse(cookie.Value, out cookieLangId) ? cookieLangId : 4;
            }
        }

        /// <summary>
        /// 设置当前用户的语言, 存入 Cookie.
        /// </summary>
        /// <param name="langId">语言 LCID</param>
        public static void SetCurrentUserPreferenceLanguageID(int langId)
        {
            HttpContext context = HttpContext.Current;
            // Kept in Items so later reads in this request see the new value before the browser
            // sends the cookie.
            context.Items[CookieName] = langId;
            // No expiry is set, so this is a session cookie.
            context.Response.Cookies.Add(new HttpCookie(CookieName, langId.ToString()));
        }
    }
}
