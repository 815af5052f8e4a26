using System;
using System.Runtime.InteropServices;

namespace Jalbebex.Common.DeviceIntergration.HidScards
{
    internal enum ScopeOption
    {
        None,
        Terminal,
        System
    }

    /// <summary>
    /// Flag values combine with |. Present | InUse is 0x0120, and None is 0.
    /// </summary>
    [Flags]
    internal enum CardState
    {
        None = 0x0000,
        Ignore = 0x0001,
        Changed = 0x0002,
        Unknown = 0x0004,
        Unavailable = 0x0008,
        Empty = 0x0010,
        Present = 0x0020,
        AttributeMatch = 0x0040,
        Exclusive = 0x0080,
        InUse = 0x0100,
        Mute = 0x0200,
        Unpowered = 0x0400
    }

    /// <summary>
    /// Sequential layout keeps dwProtocol before cbPciLength in memory, two 4-byte ints, 8 bytes in
    /// all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SmartCardIoRequest
    {
        public int dwProtocol;
        public int cbPciLength;
    }

    /// <summary>
    /// WinSCard's SCARD_READERSTATEW, passed to SCardGetStatusChange: the reader name, user data,
    /// the state the caller knows and the state the reader reports, and the card's ATR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ReaderState
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Reader;
        public IntPtr UserData;
        public CardState CurrentState;
        public CardState EventState;
        public int AtrLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] Atr;
    }
}
