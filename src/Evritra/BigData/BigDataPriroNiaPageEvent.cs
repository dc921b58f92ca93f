namespace Evritra.BigData
{
   /// <summary>
   /// Event codes for the welcome page; the field names are used as written in the analytics calls.
   /// </summary>
   public  static class BigDataPriroNiaPageEvent
    {
        /// <summary>
        /// 欢迎页启动
        /// </summary>
        public static string 欢迎页启动  = "W0000";
        /// <summary>
        /// 欢迎页启动---通过渠道
        /// </summary>
        public static string 欢迎页启动_渠道 = "W000A";
        /// <summary>
        /// 领取特权
        /// </summary>
        public static string 领取特权 = "W0041";

        /// <summary>
        /// 注册成功
        /// </summary>
        public static string 注册成功 = "W0021";
        /// <summary>
        /// 注册/登录失败
        /// </summary>
        public static string 注册登录失败 = "W0024";
        /// <summary>
        /// 欢迎页窗口退出
        /// </summary>
        public static string 欢迎页窗口退出  = "W0016";

        /// <summary>
        /// 点击X关闭
        /// </summary>
        public static string 点击X关闭 = "W0047";
        /// <summary>
        /// 关闭弹窗_退出
        /// </summary>
        public static string 关闭弹窗_退出 = "W0022";
        /// <summary>
        /// 关闭弹窗_继续领取
        /// </summary>
        public static string 关闭弹窗_继续领取 = "W0023";
        /// <summary>
        /// 协议弹框_不参与
        /// </summary>
        public static string 协议弹框_不参与 = "W0042";
        /// <summary>
        /// 协议弹框_取消
        /// </summary>
        public static string 协议弹框_取消 = "W0043";
        /// <summary>
        /// 发送验证码
        /// </summary>
        public static string 发送验证码 = "W0019";
        /// <summary>
        /// 点击编辑账号
        /// </summary>
        public static string 点击编辑账号 = "W0048";
        /// <summary>
        /// 点击撤销编辑
        /// </summary>
        public static string 点击撤销编辑 = "W0049";
        /// <summary>
        /// 点击注册/领特权
        /// </summary>
        public static string 点击注册_领特权 = "W0020";

        /// <summary>
        /// 立即体验
        /// </summary>
        public static string 立即体验 = "W000B";
        /// <summary>
        /// 软件列表选择
        /// </summary>
        public static string 软件列表选择 = "W000C";
        /// <summary>
        /// 调用本地爱奇艺安装包
        /// </summary>
        public static string 调用本地爱奇艺安装包 = "W000D";
        /// <summary>
        /// 软件展示
        /// </summary>
        public static string 软件展示 = "W000E";
        /// <summary>
        /// 注册成功（手机号）
        /// </summary>
        public static string 注册成功_手机号 = "W000F";

    }
}
