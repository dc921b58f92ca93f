/*
 * Declares the managed entry points that call native functions in WrapPlugin.dll and LSFWraper.dll
 * through P/Invoke, plus the delegate, struct and enum types those calls pass across. Most
 * functions that return text follow one pattern: the caller allocates a StringBuilder, passes its
 * capacity as len, and the native side fills that buffer. The CharSet and MarshalAs settings on
 * each declaration decide whether text crosses as UTF-16 or ANSI, so changing them changes the
 * bytes that native code receives. The class holds no state, and the two cloud login calls
 * exchange data through a DeviceLoginInfo value that is updated in place.
 */
using System;
using System.Text;
using System.Runtime;
using System.Runtime.InteropServices;

namespace PriroNia
{
    public class APIWraper
    {
        /// <summary>
        /// Progress callback for ClearMemory; the caller must keep the delegate instance referenced
        /// for as long as native code may call it, because the garbage collector does not see the
        /// native reference.
        /// </summary>
        public delegate
        void pfClearMemoryCallback(int progress, System.IntPtr o);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetMemoryRatio", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMemoryRatio();

        [DllImport("WrapPlugin.dll", EntryPoint = "ClearMemory", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ClearMemory(pfClearMemoryCallback callback, System.IntPtr param);

        /// <summary>
        /// Boolean without MarshalAs crosses as a 4-byte Win32 BOOL, and the two out values are
        /// 64-bit, so the native side must write into long long slots.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "GetNetworkSpeed", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean GetNetworkSpeed(out long  upspeed, out long downspeed);

        /// <summary>
        /// The StringBuilder pattern: allocate it with a capacity of at least len, for example new
        /// StringBuilder(256) with 256, and read ToString() after the call; with CharSet.Unicode
        /// the buffer is UTF-16.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "GetMachineType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMachineType(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetRealmKey", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRealmKey(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetDeviceMac", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceMac(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetAppChannel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAppChannel(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetAppVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAppVersion(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetPathForLog", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPathForLog(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetDeviceSN", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceSN(StringBuilder ret, int len);

        /// <summary>
        /// Unlike its neighbours this buffer is marshalled as ANSI, so native code writes
        /// single-byte characters here.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "GetLocalToken", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLocalToken(StringBuilder ret, int len);

        /// <summary>
        /// model is forced to an ANSI string by LPStr while the output buffer stays UTF-16 under
        /// CharSet.Unicode, so one call mixes both encodings.
        /// </summary>
        [DllImport("WrapPlugin.dll",  EntryPoint = "GetConfig", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetConfig([MarshalAs(UnmanagedType.LPStr)]string model, StringBuilder mt, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetConfigByKey", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetConfigByKey([MarshalAs(UnmanagedType.LPStr)] string model,[MarshalAs(UnmanagedType.LPStr)]string key, StringBuilder ret, int len);

        /// <summary>
        /// No CallingConvention is given, so the platform default (StdCall on Windows) applies, and
        /// the bool return is read as a 4-byte BOOL.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "IsEvritraMachine")]
        public static extern bool IsEvritraMachine();

        [DllImport("WrapPlugin.dll", EntryPoint = "IsThinpadSMB")]
        public static extern bool IsThinpadSMB();

        /// <summary>
        /// LPTStr follows CharSet.Unicode, so the path is passed as UTF-16; App treats a return of
        /// 1 as the passing result.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "IsEvritraSignature", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsEvritraSignature([In][MarshalAs(UnmanagedType.LPTStr)] String strAppPath);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetMicroftAccountId", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMicroftAccountId(StringBuilder ret, int len);

        [DllImport("WrapPlugin.dll", EntryPoint = "CloudInitConfig", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloudInitConfig();

        /// <summary>
        /// Sequential layout with fixed inline buffers must match the native struct field for
        /// field; SizeConst counts characters, so with UTF-16 the offsets are token 0, st 128,
        /// accountId 1152, message 1216, tag 1280, accountName 1284, pwd 1796, witchCode 1860,
        /// total 1864 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode) ]
        public struct DeviceLoginInfo
        {
            /// <summary>
            /// ByValTStr copies at most SizeConst-1 characters plus a terminator, so a longer
            /// managed string is cut short on the way in.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string token;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string st;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string accountId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string message;
            [MarshalAs(UnmanagedType.I4)]
            public int tag;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string accountName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string pwd;
            [MarshalAs(UnmanagedType.I4)]
            public int witchCode;
        }

        /// <summary>
        /// The token crosses as ANSI, but the struct keeps its own Unicode layout; ref with In and
        /// Out copies the whole struct to native memory and back after the call.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "CloudSyncGenDeviceId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloudSyncGenDeviceId([In] [MarshalAs(UnmanagedType.LPStr)] String localtoken, [In]  [Out] ref DeviceLoginInfo info);

        /// <summary>
        /// Members take the implicit values 0, 1 and 2 and are passed to native code as a plain
        /// int.
        /// </summary>
        public enum LOGIN_SOURCE
        {
            LOGIN_SOURCE_WELCOME,
            LOGIN_SOURCE_SERVICE,
            LOGIN_SOURCE_PCM
        };

        [DllImport("WrapPlugin.dll", EntryPoint = "CloudSyncDeviceIdLogin", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloudSyncDeviceIdLogin([In] [MarshalAs(UnmanagedType.LPStr)] String localtoken, [In] [Out] ref DeviceLoginInfo info, LOGIN_SOURCE source);

        [DllImport("WrapPlugin.dll", EntryPoint = "IsSupportPen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsSupportPen();

        /// <summary>
        /// I1 makes this return a one-byte bool, unlike the 4-byte BOOL reads of IsEvritraMachine
        /// and IsThinpadSMB.
        /// </summary>
        [DllImportAttribute("WrapPlugin.dll", EntryPoint = "IsWelcomeAllowPop")]
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        public static extern bool IsWelcomeAllowPop();

        [DllImportAttribute("WrapPlugin.dll", EntryPoint = "WelcomeAllowPopFlag")]
        public static extern int  WelcomeAllowPopFlag();

        [DllImport("WrapPlugin.dll", EntryPoint = "Initialize", CharSet = CharSet.Unicode)]
        public static extern int Initialize(string module);

        /// <summary>
        /// st arrives as an ANSI pointer and is converted to a managed string before the callback
        /// body runs.
        /// </summary>
        public delegate void LoginCallbackDelegate([MarshalAs(UnmanagedType.LPStr)]String st, int errorCode);

        /// <summary>
        /// Targets a second library, LSFWraper.dll, with an explicit StdCall convention; realm
        /// still crosses as ANSI despite CharSet.Unicode.
        /// </summary>
        [DllImport(@"..\LSFWraper.dll", EntryPoint = "Init", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
        public static extern int Init([MarshalAs(UnmanagedType.LPStr)]string realm);

        /// <summary>
        /// As with ClearMemory, the callback delegate must stay referenced until native code has
        /// finished calling it.
        /// </summary>
        [DllImport(@"..\LSFWraper.dll", EntryPoint = "LoginByStAndGroup")]
        public static extern int LoginByStAndGroup([MarshalAs(UnmanagedType.LPStr)] string realm, [MarshalAs(UnmanagedType.LPStr)] string st, [MarshalAs(UnmanagedType.LPStr)] string localtoken, LoginCallbackDelegate callback);

        [DllImport(@"..\LSFWraper.dll", EntryPoint = "GetLoginStatusByGroup")]
        public static extern int GetLoginStatusByGroup([MarshalAs(UnmanagedType.LPStr)] string realm);

        [DllImport("WrapPlugin.dll", EntryPoint = "LAV_GetLockedPage", CharSet = CharSet.Unicode)]
        public static extern int LAV_GetLockedPage(StringBuilder ret, int len);

        /// <summary>
        /// CharSet.Unicode sends page as UTF-16, and the bool return is read as a 4-byte BOOL.
        /// </summary>
        [DllImport("WrapPlugin.dll", EntryPoint = "LAV_LockedPage", CharSet = CharSet.Unicode)]
        public static extern bool LAV_LockedPage(string page);

        [DllImport("WrapPlugin.dll", EntryPoint = "GetInstallPath", CharSet = CharSet.Unicode)]
        public static extern int GetInstallPath(StringBuilder ret, int len);
    }
}
