/*
 * Starts the welcome UI: Application_Startup exits for the defaultuser0 account, hands focus to an
 * already open window with the same title, and claims a named mutex so that only one instance
 * runs. It then initialises EvritraServices, logs admin status, command line and identity, lets a
 * servershow argument end the run when popping up is not allowed, records launch events, and picks
 * which main window to show through IsThinkPad_Channel. PrintObject formats objects for those
 * logs, and RunThinkPadProcess starts a helper executable after a native signature check and then
 * exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using PriroNia.Data;
using WareHouseMaster.Data;
using System.Security.Principal;
using System.Runtime.InteropServices;//引入此命名空间
using System.Reflection;
using System.Threading;
using Evritra.BigData;
using Newtonsoft.Json.Linq;

namespace PriroNia
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);//引入API函数
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Kept in a static field so the mutex object stays referenced, and therefore owned, for
        /// the life of the process.
        /// </summary>
        private static Mutex mutex;
        /// <summary>
        /// The title of the welcome page, which a second start looks for with FindWindow.
        /// </summary>
        internal const string WindowTitle = "联想电脑管家欢迎页";
        /// <summary>
        /// Decides whether a start with the servershow argument may continue; a false result ends
        /// the process in Application_Startup.
        /// </summary>
        private bool CanStart()
        {
            return EvritraServices.Instance.AllowPop();
        }
        /// <summary>
        /// Prefers the native IsThinpadSMB answer; only when that call throws, for example because
        /// the library or entry point can't be loaded, does it fall back to matching the machine
        /// type and app channel strings.
        /// </summary>
        private bool IsThinkPad_Channel()
        {
            try
            {
                return APIWraper.IsThinpadSMB();
            }
            catch
            {
            }
            string MT = EvritraServices.Instance.GetMachineType();
            // Case-insensitive substring tests, so a machine type such as "THINKPAD X1" matches,
            // and both tests must hold for a true result.
            bool isThinkPad = MT.IndexOf("Thinkpad", StringComparison.OrdinalIgnoreCase) != -1;
            string channel = EvritraServices.Instance.GetAppChannel();
            bool isSmbChannel = channel.IndexOf("Preload_Thinkpad_SMB", StringComparison.OrdinalIgnoreCase) != -1;
            LogHelper.WriteLog(string.Format("mt:{0} channel:{1} ret:{2}",MT,channel,isSmbChannel&&isThinkPad),null);
            return isSmbChannel && isThinkPad;
        }
        /// <summary>
        /// Shows the current process name in a message box, then returns the first process with the
        /// same name for which either the process is another one and the executing assembly's path
        /// equals the current main module path, or that path contains "PriroNia"; the second test
        /// does not look at the process, so the current process itself can be returned.
        /// </summary>
        static  System.Diagnostics.Process GetExistProcess()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            MessageBox.Show(current.ProcessName);
            foreach (System.Diagnostics.Process process in 
                System.Diagnostics.Process.GetProcessesByName(current.ProcessName))
            {
                string cfile = Assembly.GetExecutingAssembly().Location;
                if (process.Id != current.Id &&
                    cfile == current.MainModule.FileName)
                {
                    //返回另一个进程实例 
                    return process;
                }
                else
                {
                    if (cfile.Contains("PriroNia"))
                    {
                        return process;
                    }
                }
            }
            return null;
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {

            // The check runs before anything else, so no window, mutex or service is created for
            // this account.
            if (WindowsIdentity.GetCurrent().Name.Contains("defaultuser0"))
            {
                LogHelper.WriteLogEx("当前用户defaultuser0, 不予启动", null);
                Environment.Exit(0);
                return;
            }
            // The existing-window check comes before the mutex, so a second start raises the first
            // instance's window instead of only exiting; cmdShow 1 restores it to normal size
            // before SetForegroundWindow.
            IntPtr windowHandle = FindWindow(null, WindowTitle);
            IntPtr foregroundHandle = GetForegroundWindow();
            if (windowHandle != IntPtr.Zero)
            {
                if (foregroundHandle != windowHandle)
                {
                    ShowWindowAsync(windowHandle, 1);//显示
                    SetForegroundWindow(windowHandle); //将窗口放置最前端。
                }
                Environment.Exit(0);
                return;
            }
            bool ret;
            // initiallyOwned is true, and ret comes back false when a mutex named WelcomeUIMutex
            // already exists, which means another instance holds it.
            mutex = new System.Threading.Mutex(true, "WelcomeUIMutex", out ret);
            if (!ret)
            {
                LogHelper.WriteLogEx("说明程序已运行", null);
                Environment.Exit(0);
                return;
            }
            EvritraServices.Instance.Init();
            LogHelper.WriteLog("is admin:"+IsAdministrator().ToString(), null);
            LogHelper.WriteLogEx("ex is admin:"+IsAdministrator().ToString(), null);
            LogHelper.WriteLogEx("cmd:" + Environment.CommandLine, null);
            LogHelper.WriteLogEx("user:" + PrintObject(WindowsIdentity.GetCurrent()), null);
            if (e.Args.Length > 0)
            {
                // Only the first argument is checked, as a substring, so a value that merely
                // contains servershow also matches; Environment.Exit does not return, so
                // DownloadPrivileges runs only when CanStart is true.
                if (e.Args[0].Contains("servershow"))
                {
                    if(!CanStart())
                    {
                        LogHelper.WriteLog("run over", null);
                        LogHelper.WriteLogEx("run over", null);
                        Environment.Exit(0);
                    }
                    EvritraServices.Instance.DownloadPrivileges();
                }
            }

            BigDataMethod.Init();
            BigDataMethod.SetSoftwareEvent_Launch();
            BigDataMethod.SetSoftwareEvent_LaunchA();

            // Stays 0 unless the channel test succeeds; any exception leaves it 0, so MainWindow
            // is the fallback, and the value 5 selects ThinkPadMain below.
            int model = 0;
            try
            {
                if (this.IsThinkPad_Channel())
                    model = 5;
            }
            catch (Exception)
            {
            }

            // Both service calls run before either window is created.
            EvritraServices.Instance.GetLockedPage();
            EvritraServices.Instance.SetShow();
            if (5 == model)
            {
                ThinkPadMain main = new ThinkPadMain();
                main.Show();
            }
            else
            {
                MainWindow main = new MainWindow();
                main.Show();
            }
        }
        /// <summary>
        /// Produces one "name&lt;TAB&gt;=&lt;TAB&gt;value" line per environment variable, each
        /// ending in CRLF, in the order the dictionary enumerates them.
        /// </summary>
        public string GetEnvString()
        {
            System.Collections.IDictionary hash = System.Environment.GetEnvironmentVariables();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string key in hash.Keys)
            {
                sb.AppendFormat("{0}\t=\t{1}\r\n", key, hash[key].ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Checks role membership of the current process token; the result is logged twice during
        /// startup.
        /// </summary>
        public bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// Reads every public property through reflection and writes "Name=Value;" pairs; a null
        /// argument, or a getter or indexed property that throws, stops it with an exception.
        /// </summary>
        public string PrintObject(object o)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Collections.Hashtable outHash=new System.Collections.Hashtable();
            PropertyInfo[] properties = o.GetType().GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                object o2 = pi.GetValue(o, null);
                outHash.Add(pi.Name, o2);
                builder.AppendFormat("{0}={1};",pi.Name,o2);
            }
            return builder.ToString();
        }
        /// <summary>
        /// 启动消息程序，打开本地 ThinkPad 欢迎页
        /// </summary>
        private void RunThinkPadProcess()
        {
            // GetDirectoryName drops the trailing backslash, so every path below adds its own "\\"
            // separator.
            string thisPath = Process.GetCurrentProcess().MainModule.FileName;
            thisPath = System.IO.Path.GetDirectoryName(thisPath); //不带结尾的'\\'
            string messagePath = thisPath + "\\EvritraMessage.exe";
            // The JSON object is serialised into one string and passed to the helper as its
            // command-line arguments; both url and url_default point at the same local HTML file.
            string v_params = NewtonJsonHelper.ToJson(
                new JObject()
                {
                    ["type"] = "common",
                    ["type_sub"]="thinkpad_welcome",
                    ["url"] = thisPath + "\\skin\\html\\common\\html\\Thinkpad_Welcome\\Thinkpad.html",
                    ["url_default"] = thisPath + "\\skin\\html\\common\\html\\Thinkpad_Welcome\\Thinkpad.html",
                    ["plugin"] = "",
                    ["topmost"] = 2,
                    ["taskbar"]=0,
                    ["replace_old"] = 1,
                    ["data"] = ""
                }
                );
            LogHelper.WriteLog(string.Format("Run Thinkpad welcome page param , {0}", v_params), null);
            if (System.IO.File.Exists(messagePath))
            {
                // The helper starts only when it exists beside this executable and the native
                // signature check returns exactly 1; if either test fails, nothing is launched.
                if (APIWraper.IsEvritraSignature(messagePath) == 1)
                {
                    System.Diagnostics.Process.Start(messagePath, v_params);
                }
            }
            // SetShow and the exit run whether or not the helper was started, so this method
            // always ends the process.
            EvritraServices.Instance.SetShow();
            System.Environment.Exit(0);
            return;
        }
    }
}
