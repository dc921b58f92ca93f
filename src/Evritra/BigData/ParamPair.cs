using System.Runtime.InteropServices;

namespace Evritra.BigData
{
    /// <summary>
    /// One key/value parameter of an event, passed by ref to the native analytics SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ParamPair
    {
        public string Key;
        public string Value;
    }
}
