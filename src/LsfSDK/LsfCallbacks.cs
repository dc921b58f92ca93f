using System;
using System.Runtime.InteropServices;

namespace LsfSDK
{
    /// <summary>
    /// Called by LsfSdk.dll with the outcome of a login: the ST as an ANSI string, then an error code.
    /// Keep the delegate referenced until the SDK has called it.
    /// </summary>
    public delegate void LOGIN_CALLBACK([MarshalAs(UnmanagedType.LPStr)] String st, int errorCode);

    /// <summary>
    /// Called by LsfSdk.dll with the error code of a logout.
    /// </summary>
    public delegate void LOGOUT_CALLBACK(int errorCode);
}
