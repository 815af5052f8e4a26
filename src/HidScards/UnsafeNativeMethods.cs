using System;
using System.Runtime.InteropServices;

namespace Jalbebex.Common.DeviceIntergration.HidScards
{
	internal sealed class UnsafeNativeMethods
	{
        /// <summary>
        /// Flag values passed to SCardConnect and SCardDisconnect. The three share one numeric
        /// value but belong to different parameters.
        /// </summary>
        public const int SCARD_SHARE_SHARED=0x00000002;
        public const int SCARD_PROTOCOL_T1=0x00000002;
        public const int SCARD_UNPOWER_CARD=0x00000002;
        // Summary:
        //     Used to establish the resource manager context within which database operations
        //     will be performed.
        [DllImport("WINSCARD.DLL", CharSet = CharSet.Unicode, SetLastError = true,EntryPoint="SCardEstablishContext")]
        internal static extern uint EstablishContext([In] ScopeOption scope, [In] IntPtr reserved1, [In] IntPtr reserved2, ref IntPtr context);

        // Summary:
        //     Used to close a previously established resource manager context and free any
        //     outstanding resource.
        [DllImport("WINSCARD.DLL", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SCardReleaseContext")]
        internal static extern uint ReleaseContext([In] IntPtr context);

        // Summary:
        //     Provides the list of readers within a set of named reader groups, eliminating
        //     duplicates.
        [DllImport("WINSCARD.DLL", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SCardListReaders")]
        internal static extern uint ListReaders([In] IntPtr context, [In] string groups, [In] string readers, [In, Out] ref int size);
        
        // Summary:
        //     Blocks execution until the current availability of the cards in a specific set
        //     of readers changes.
        [DllImport("WINSCARD.DLL", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SCardGetStatusChange")]
        internal static extern uint GetStatusChange([In, Out] IntPtr context, [In, Out] int timeout, [In, Out] ReaderState[] states, [In, Out] int count);
        
        /// <summary>
        /// Returns a WinSCard status code; zero means success. hCard and ActiveProtocol are filled
        /// only on success.
        /// </summary>
        [DllImport("WINSCARD.DLL",CharSet=CharSet.Unicode, SetLastError=true,EntryPoint="SCardConnect")]
        public static extern int SCardConnect(IntPtr hContext, string cReaderName, uint dwShareMode, uint dwPrefProtocol, ref IntPtr hCard, ref IntPtr ActiveProtocol);
        /// <summary>
        /// RecvBuffLen is the buffer size going in and the number of bytes received coming out.
        /// Unlike the calls above, this import sets no SetLastError.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardTransmit")]
        public static extern int SCardTransmit(IntPtr hCard, ref SmartCardIoRequest pioSendRequest, byte[] SendBuff, int SendBuffLen, ref SmartCardIoRequest pioRecvRequest, byte[] RecvBuff, ref int RecvBuffLen);
        /// <summary>
        /// Disposition is what the reader does with the card afterwards, such as
        /// SCARD_UNPOWER_CARD.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardDisconnect")]
        public static extern int SCardDisconnect(IntPtr hCard, int Disposition);

	}
}
