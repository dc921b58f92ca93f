namespace Evritra.BigData
{
    /// <summary>
    /// Event codes sent as strings; these are static fields, not consts, so they can be reassigned
    /// at runtime.
    /// </summary>
    public static class BigDataEvritraDriverMgrEvent
    {
        /// <summary>
        /// 应用启动
        /// </summary>
        public static string Launch = "CR0000";
        /// <summary>
        ///  点击打开快捷方式
        /// </summary>
        public static string FormShow = "CR0001";

        /// <summary>
        /// 应用正常退出
        /// </summary>
        public static string ShutDown = "CR0009";

        /// <summary>
        /// 点击立即更新按钮
        /// </summary>
        public static string DoUpdate = "CR0101";
        
        /// <summary>
        /// 点击单个立即安装
        /// </summary>
        public static string DoOnceUpdate = "CR0102";

        /// <summary>
        /// 开启自动安装
        /// </summary>
        public static string CheckAuto = "CR0103";

         /// <summary>
        /// 关闭自动安装
        /// </summary>
        public static string UnCheckAuto = "CR0104";

        /// <summary>
        /// ignore一次
        /// </summary>
        public static string Ignore = "CR0105";
    }
}
