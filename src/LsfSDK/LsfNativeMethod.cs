/*
 * Wraps LsfSdk.dll through P/Invoke for login, logout, user queries and GetST-style ticket
 * strings. Each operation also has a ByGroup twin. Native functions that return string pointers
 * are read through PtrToStringAnsi by public wrappers. The Login and LoginByGroup overloads that
 * take LoginOptions copy it into a LoginOptions_SDK block in unmanaged memory, call the private
 * extern, then free both the block and the BSTRs. If the native side keeps a LOGIN_CALLBACK or
 * LOGOUT_CALLBACK to call later, the caller must hold a reference to that delegate so it is not
 * garbage-collected.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace LsfSDK
{
    public sealed class LsfNativeMethod
    {
        //0 离线 1 在线
        public static readonly int LSF_OFFLINE = 0;
        public static readonly int LSF_ONLINE = 1;

        /// <summary>
        /// No CharSet is given, so string parameters on these imports are marshalled as ANSI. By
        /// default the realm is empty and both listeners are null.
        /// </summary>
        [DllImport("LsfSdk.dll")]
        public static extern int Init(string realm = "", LOGIN_CALLBACK login_listener = null, LOGOUT_CALLBACK logout_listener = null);

        [DllImport("LsfSdk.dll")]
        public static extern int GetLoginStatus(string realm);

        /// <summary>
        /// Raw form that takes options as a pointer. The public Login overloads below reach it with
        /// either IntPtr.Zero or a marshalled block.
        /// </summary>
        [DllImport("LsfSdk.dll")]
        private static extern int Login(string realm, IntPtr parentWindow, LOGIN_CALLBACK callback, IntPtr loginOptions);

        [DllImport("LsfSdk.dll")]
        public static extern int Logout(string realm, LOGOUT_CALLBACK listener);

        /// <summary>
        /// EntryPoint binds this lower-case name to the native GetST, which leaves the name GetST
        /// free for the string-returning wrapper.
        /// </summary>
        [DllImport("LsfSdk.dll", EntryPoint = "GetST")]
        public static extern IntPtr getST(string realm);

        [DllImport("LsfSdk.dll")]
        private static extern IntPtr GetLsfUserName(string realm);

        [DllImport("LsfSdk.dll")]
        private static extern IntPtr GetLsfUserId(string realm);

        [DllImport("LsfSdk.dll")]
        public static extern int LoginBySt(string realm, string st, string loginToken, LOGIN_CALLBACK callback);

        [DllImport("LsfSdk.dll")]
        public static extern int OpenUserCenter();

        /// <summary>
        /// An empty process name is passed when none is given.
        /// </summary>
        [DllImport("LsfSdk.dll")]
        public static extern int IsExistLoginUser(string processName = "");

        [DllImport("LsfSdk.dll")]
        public static extern int CheckAccount(string realm, string password, string account, string st);

        [DllImport("LsfSdk.dll")]
        public static extern int Close();

        [DllImport("LsfSdk.dll")]
        public static extern IntPtr GetLsfLastError();

        [DllImport("LsfSdk.dll")]
        public static extern int GetLoginStatusByGroup(string realm);

        /// <summary>
        /// Private raw form used by the LoginByGroup overloads, which mirror Login.
        /// </summary>
        [DllImport("LsfSdk.dll")]
        private static extern int LoginByGroup(string realm, IntPtr parentWindow, LOGIN_CALLBACK listener, IntPtr loginOptions);

        [DllImport("LsfSdk.dll")]
        public static extern int LoginByStAndGroup(string realm, string st, string loginToken, LOGIN_CALLBACK listener);

        [DllImport("LsfSdk.dll")]
        public static extern int LogoutByGroup(string realm, LOGOUT_CALLBACK listener);

        /// <summary>
        /// EntryPoint binds this name to native GetSTByGroup, wrapped by GetSTByGroup below.
        /// </summary>
        [DllImport("LsfSdk.dll", EntryPoint = "GetSTByGroup")]
        private static extern IntPtr getSTByGroup(string realm,string groupName);

        /// <summary>
        /// Unlike the non-group getters, this and GetLsfUserIdByGroup are public, so callers can
        /// also get the raw pointer.
        /// </summary>
        [DllImport("LsfSdk.dll")]
        public static extern IntPtr GetLsfUserNameByGroup(string realm);

        [DllImport("LsfSdk.dll")]
        public static extern IntPtr GetLsfUserIdByGroup(string realm);


        public static int Login(string realm, IntPtr parentWindow, LOGIN_CALLBACK callback)
        {
            // IntPtr.Zero means no options are passed.
            return Login(realm, parentWindow, callback, IntPtr.Zero);
        }
        /// <summary>
        /// Copies the managed options into the native structure as BSTRs and passes a pointer to a
        /// temporary block. The block and its strings are freed after the call, so the native side must
        /// keep neither.
        /// </summary>
        public static int Login(string realm, IntPtr parentWindow, LOGIN_CALLBACK callback, LoginOptions loginOptions)
        {
            // Portal is copied as-is. The other nine fields become BSTRs, and a null string
            // becomes IntPtr.Zero.
            LoginOptions_SDK loginOptionsSDK = new LoginOptions_SDK();
            loginOptionsSDK.Portal = loginOptions.Portal;
            loginOptionsSDK.CustomPhotoFullPath = Marshal.StringToBSTR(loginOptions.CustomPhotoFullPath);
            loginOptionsSDK.LoginTxt = Marshal.StringToBSTR(loginOptions.LoginTxt);
            loginOptionsSDK.RealmImg = Marshal.StringToBSTR(loginOptions.RealmImg);
            loginOptionsSDK.MainColor = Marshal.StringToBSTR(loginOptions.MainColor);
            loginOptionsSDK.Hideqq = Marshal.StringToBSTR(loginOptions.Hideqq);
            loginOptionsSDK.Hidesina = Marshal.StringToBSTR(loginOptions.Hidesina);
            loginOptionsSDK.UserType = Marshal.StringToBSTR(loginOptions.UserType);
            loginOptionsSDK.UAgreementTxt = Marshal.StringToBSTR(loginOptions.UAgreementTxt);
            loginOptionsSDK.UAgreementUrl = Marshal.StringToBSTR(loginOptions.UAgreementUrl);

            // The block is sized from the marshalled layout of LoginOptions_SDK.
            IntPtr lPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LoginOptions_SDK)));
            Marshal.StructureToPtr(loginOptionsSDK, lPtr, true);

            int ret = Login(realm, parentWindow, callback, lPtr);
            // The managed struct still holds the BSTR pointers after the block is freed, which
            // lets FreeStrings release them afterwards.
            Marshal.FreeHGlobal(lPtr);
            FreeStrings(loginOptionsSDK);
            return ret;
        }

        public static string GetST(string realm)
        {
            // Reads the native buffer as an ANSI string. A zero pointer yields null.
            return Marshal.PtrToStringAnsi(getST(realm));
        }

        public static string GetUserName(string realm)
        {
            return Marshal.PtrToStringAnsi(GetLsfUserName(realm));
        }

        public static string GetUserId(string realm)
        {
            return Marshal.PtrToStringAnsi(GetLsfUserId(realm));
        }

        public static string GetLastError()
        {
            return Marshal.PtrToStringAnsi(GetLsfLastError());
        }
        public static int LoginByGroup(string realm, IntPtr parentWindow, LOGIN_CALLBACK callback)
        {
            return LoginByGroup(realm, parentWindow, callback, IntPtr.Zero);
        }
        /// <summary>
        /// Same marshalling and cleanup sequence as the Login overload above, routed to
        /// LoginByGroup.
        /// </summary>
        public static int LoginByGroup(string realm, IntPtr parentWindow, LOGIN_CALLBACK callback, LoginOptions loginOptions)
        {
            LoginOptions_SDK loginOptionsSDK = new LoginOptions_SDK();
            loginOptionsSDK.Portal = loginOptions.Portal;
            loginOptionsSDK.CustomPhotoFullPath = Marshal.StringToBSTR(loginOptions.CustomPhotoFullPath);
            loginOptionsSDK.LoginTxt = Marshal.StringToBSTR(loginOptions.LoginTxt);
            loginOptionsSDK.RealmImg = Marshal.StringToBSTR(loginOptions.RealmImg);
            loginOptionsSDK.MainColor = Marshal.StringToBSTR(loginOptions.MainColor);
            loginOptionsSDK.Hideqq = Marshal.StringToBSTR(loginOptions.Hideqq);
            loginOptionsSDK.Hidesina = Marshal.StringToBSTR(loginOptions.Hidesina);
            loginOptionsSDK.UserType = Marshal.StringToBSTR(loginOptions.UserType);
            loginOptionsSDK.UAgreementTxt = Marshal.StringToBSTR(loginOptions.UAgreementTxt);
            loginOptionsSDK.UAgreementUrl = Marshal.StringToBSTR(loginOptions.UAgreementUrl);

            IntPtr lPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LoginOptions_SDK)));
            Marshal.StructureToPtr(loginOptionsSDK, lPtr, true);

            int ret = LoginByGroup(realm, parentWindow, callback, lPtr);
            Marshal.FreeHGlobal(lPtr);
            FreeStrings(loginOptionsSDK);
            return ret;
        }
        /// <summary>
        /// Frees the BSTRs that Login and LoginByGroup copied into the options structure.
        /// </summary>
        private static void FreeStrings(LoginOptions_SDK loginOptionsSDK)
        {
            // Releases all nine BSTR fields. Portal is skipped because it was never converted to a
            // BSTR.
            foreach (IntPtr bstr in new[] { loginOptionsSDK.CustomPhotoFullPath, loginOptionsSDK.LoginTxt, loginOptionsSDK.RealmImg, loginOptionsSDK.MainColor, loginOptionsSDK.Hideqq, loginOptionsSDK.Hidesina, loginOptionsSDK.UserType, loginOptionsSDK.UAgreementTxt, loginOptionsSDK.UAgreementUrl })
            {
                Marshal.FreeBSTR(bstr);
            }
        }
        public static string GetSTByGroup(string realm, string groupName)
        {
            // Same ANSI conversion as GetST, with null returned for a zero pointer.
            return Marshal.PtrToStringAnsi(getSTByGroup(realm, groupName));
        }

        public static string GetUserNameByGroup(string realm)
        {
            return Marshal.PtrToStringAnsi(GetLsfUserNameByGroup(realm));
        }

        public static string GetUserIdByGroup(string realm)
        {
            return Marshal.PtrToStringAnsi(GetLsfUserIdByGroup(realm));
        }
    }
}
