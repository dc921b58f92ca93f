using System;
using System.Runtime.InteropServices;

namespace LsfSDK
{
    /// <summary>
    /// The login window options that LsfNativeMethod.Login and LoginByGroup copy into LoginOptions_SDK.
    /// </summary>
    public class LoginOptions
    {
        public int Portal;
        public string CustomPhotoFullPath;
        public string LoginTxt;
        public string RealmImg;
        public string MainColor;
        public string Hideqq;
        public string Hidesina;
        public string UserType;
        public string UAgreementTxt;
        public string UAgreementUrl;
    }

    /// <summary>
    /// The native layout of LoginOptions: Portal, then the strings as BSTRs in the same order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LoginOptions_SDK
    {
        public int Portal;
        public IntPtr CustomPhotoFullPath;
        public IntPtr LoginTxt;
        public IntPtr RealmImg;
        public IntPtr MainColor;
        public IntPtr Hideqq;
        public IntPtr Hidesina;
        public IntPtr UserType;
        public IntPtr UAgreementTxt;
        public IntPtr UAgreementUrl;
    }
}
