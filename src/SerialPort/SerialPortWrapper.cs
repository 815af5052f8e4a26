/*
 * Thin ISerialPort implementation over System.IO.Ports.SerialPort that logs each operation. The
 * constructor configures but does not open the port, and Open must be called before Read, ReadByte
 * or Write. The port's DataReceived and ErrorReceived events are re-raised as this class's own
 * events, with the original sender. Dispose unhooks them and releases the port.
 */
using System;
using System.IO.Ports;
using System.Text;
using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.SerialPort
{
    /// <summary>
    /// Wrapper to support unit testing ofserial devices
    /// </summary>
    public class SerialPortWrapper : ISerialPort
    {
        #region Variables
        private System.IO.Ports.SerialPort _port;
        protected static ILog Log = LogManager.GetLogger<SerialPortWrapper>();
        #endregion

        #region Constructor
        /// <summary>
        /// Parity, stop bits and handshake keep the SerialPort defaults. Only the name, speed, data
        /// bits and timeouts come from the settings.
        /// </summary>
        public SerialPortWrapper(SerialPortSettings settings)
        {
            _port = new System.IO.Ports.SerialPort(settings.PortName, settings.BaudRate)
            {
                DataBits = settings.DataBits,
                WriteTimeout = settings.WriteTimeout,
                ReadTimeout = settings.ReadTimeout
            };

            _port.DataReceived += PortOnDataReceived;
            _port.ErrorReceived += PortOnErrorReceived;
        }
        #endregion

        #region Events

        private void PortOnErrorReceived(object sender, SerialErrorReceivedEventArgs serialErrorReceivedEventArgs)
        {
            // Copying the delegate to a local keeps it from turning null between the check and the
            // call if a subscriber detaches. SerialPort raises these events on a secondary thread,
            // so subscribers run there.
            var handler = ErrorReceived;
            if (handler != null)
            {
                handler(sender, serialErrorReceivedEventArgs);
            }
        }

        /// <summary>
        /// Send data received to clients
        /// </summary>
        private void PortOnDataReceived(object sender, SerialDataReceivedEventArgs serialDataReceivedEventArgs)
        {
            var handler = DataReceived;
            if (handler != null)
            {
                handler(sender, serialDataReceivedEventArgs);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Safe to call twice, because the field is nulled. Afterwards, every other member
        /// dereferences a null port and throws.
        /// </summary>
        public void Dispose()
        {
            if (_port != null)
            {
                _port.DataReceived -= PortOnDataReceived;
                _port.ErrorReceived -= PortOnErrorReceived;
                _port.Dispose();
                _port = null;
            }
        }
        #endregion

        public bool IsOpen
        {
            get { return _port.IsOpen; }
        }

        public System.IO.Ports.SerialPort Port
        {
            get { return _port; }
        }

        public void Open()
        {
            Log.Info("Port " + _port.PortName + " is opened");
            _port.Open();
        }

        public string PortName
        {
            get { return _port.PortName; }
        }

        public event SerialErrorReceivedEventHandler ErrorReceived;

        public event SerialDataReceivedEventHandler DataReceived;

        public int BytesToRead
        {
            get { return _port.BytesToRead; }
        }

        /// <summary>
        /// Blocks until at least one byte arrives, and returns how many were read, which can be
        /// fewer than count. It throws TimeoutException after ReadTimeout. The log shows the whole
        /// buffer decoded as ASCII, not only the bytes just read.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            Log.Info(String.Format("Got request to read {0} bytes", count));

            var readResult = _port.Read(buffer, offset, count);

            Log.Info("Result is: " + Encoding.ASCII.GetString(buffer));
            return readResult;
        }

        /// <summary>
        /// Returns the byte as an int in 0–255, or throws TimeoutException after ReadTimeout.
        /// </summary>
        public int ReadByte()
        {
            Log.Trace("Waiting for byte...");
            var result = _port.ReadByte();
            Log.Trace(string.Format("Byte: 0x{0:X2} ({1})", result, result));
            return result;
        }

        /// <summary>
        /// The log decodes the whole buffer as ASCII. The write throws TimeoutException if it does
        /// not finish within WriteTimeout.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            Log.Info("Writing to port " + _port.PortName + ": '" + Encoding.ASCII.GetString(buffer) + "'");
            _port.Write(buffer, offset, count);
        }

    }
}
