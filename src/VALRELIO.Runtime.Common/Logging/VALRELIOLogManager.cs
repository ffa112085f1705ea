namespace VALRELIO.Runtime.Common.Logging
{
    using log4net.Config;

    /// <summary>
    /// 日志管理.
    /// </summary>
    public static class VALRELIOLogManager
    {
        /// <summary>
        /// 按 web.config 的 log4net 节配置日志.
        /// </summary>
        public static void Initialize()
        {
            // Loads the log4net section of the application config file; loggers configured there
            // stay silent until this runs.
            XmlConfigurator.Configure();
        }
    }
}
