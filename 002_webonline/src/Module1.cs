/*
 * Reads appSettings values from the application configuration, among them the SQL connection
 * string both pages use.
 */
namespace web_online
{
    //仅供有经验的asp.net开发人员修改数据库连接字符串和cookies标示符
    internal static class Module1
    {
        public static string connStr()
        {
            return GetAppSetting("SQLConnString");
        }

        //=======================returns an appsetting===================
        public static string GetAppSetting(object str)
        {
            // A null key becomes an empty string through the concatenation.
            return System.Configuration.ConfigurationSettings.AppSettings["" + str];
        }
    }
}
