using System;
using System.IO.Ports;

namespace Jalbebex.Common.DeviceIntergration.SerialPort
{
    /// <summary>
    /// Members match System.IO.Ports.SerialPort by name and signature, so a wrapper can forward
    /// each call directly.
    /// </summary>
    public interface ISerialPort : IDisposable
    {
        /// <summary>
        /// Gets a value indicating the open or closed status of the SerialPort object.
        /// </summary>
        bool IsOpen { get; }

        //
        // Summary:
        // Opens a new serial port connection.
        void Open();

        string PortName { get; }

        int BytesToRead { get; }

        /// <summary>
        /// As with SerialPort.Read, the return is the number of bytes actually read, which may be
        /// fewer than count.
        /// </summary>
        int Read(byte[] buffer, int offset, int count);

        int ReadByte();

        void Write(byte[] buffer, int offset, int count);

        event SerialErrorReceivedEventHandler ErrorReceived;
        event SerialDataReceivedEventHandler DataReceived;
    }
}
