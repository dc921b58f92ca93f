using System.Runtime.InteropServices;

namespace Evritra.BigData
{
    /// <summary>
    /// P/Invoke declarations for the client's native analytics SDK, BigDataSdk.dll. paramCount tells
    /// the SDK whether param holds a pair (1) or is empty (0).
    /// </summary>
    public class Sdk
    {
        [DllImport("BigDataSdk.dll", EntryPoint = "LM_Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LM_Init();

        [DllImport("BigDataSdk.dll", EntryPoint = "LM_TrackEvent", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint LM_TrackEvent(string category, string eventName, string dm, int value, int paramCount, ref ParamPair param);
    }
}
