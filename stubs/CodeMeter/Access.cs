// Stand-in for the CodeMeter .NET API: the access description of CmAccess2 and its options
// (see Api.cs: the stand-in opens nothing, whatever is asked for).
namespace CodeMeter
{
    using System;

    public enum CmAccessOption : uint
    {
        Local = 0,
        Lan = 1
    }

    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            None = 0,
            NoUserLimit = 0x00000100,
            CM_ACCESSOPTION_NETWORK = 0x00010000
        }
    }

    /// <summary>
    /// What to open: a box (mask and serial), a firm item and a product item, on this machine or
    /// on the licence server named in Servername.
    /// </summary>
    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public uint FirmCode;
        public uint ProductCode;
        public ushort ProductItemReference;
        public ushort BoxMask;
        public uint SerialNumber;
        public string Servername;
    }
}
