/*
 * Abstract base for encoders reached over TCP. The constructor connects at once and applies the
 * send and receive timeouts. Subclasses read and write through the lazily opened Stream and can
 * trace traffic with LogData, as text or as a hex dump. Dispose releases the TcpClient.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    public abstract class KeyCardDeviceTcpClient : IDisposable
    {
        protected static ILog Log = LogManager.GetLogger(typeof (KeyCardDeviceTcpClient));
        private readonly TcpClient _tcpClient;
        private NetworkStream _stream;

        /// <summary>
        /// Single-byte control characters that serve as framing and handshake markers in device
        /// messages.
        /// </summary>
        public class CtrlCodes
        {
            public static readonly byte STX = 0x02; //Start of Text
            public static readonly byte ETX = 0x03; //End of Text
            public static readonly byte ACK = 0x06; //Acknowledge
            public static readonly byte NAK = 0x15; //Not Acknowledged
            public static readonly byte ENQ = 0x05; //Enquiry
            public static readonly byte NUL = 0x00; //Null
        }

        public KeyCardDeviceTcpClient(string server, int port) : this(new TcpClientSettings(server, port))
        {
        }

        /// <summary>
        /// The TcpClient(host, port) constructor connects synchronously, so an unreachable device
        /// throws here. The timeouts are applied only after the connection is made.
        /// </summary>
        public KeyCardDeviceTcpClient(TcpClientSettings settings)
        {
            _tcpClient = new TcpClient(settings.Server, settings.Port)
            {
                SendTimeout = settings.SendTimeout,
                ReceiveTimeout = settings.ReceiveTimeout,
            };
        }

        public TcpClient TcpClient => _tcpClient;

        /// <summary>
        /// Fetched on first use and cached, so every access returns the same NetworkStream.
        /// </summary>
        protected NetworkStream Stream => _stream ?? (_stream = _tcpClient.GetStream());

        public int SendTimeout
        {
            get { return _tcpClient.SendTimeout; }
            set { _tcpClient.SendTimeout = value; }
        }

        public int ReceiveTimeout
        {
            get { return _tcpClient.ReceiveTimeout; }
            set { _tcpClient.ReceiveTimeout = value; }
        }

        protected static void LogData(string header, string data)
        {
            Log.TraceFormat("{0} ({1} bytes):{2}{3}", header, data.Length, Environment.NewLine, data);
        }

        protected static void LogData(string header, byte[] data)
        {
            Log.TraceFormat("{0} ({1} bytes):{2}{3}", header, data.Length, Environment.NewLine, ToHex(data));
        }

        /// <summary>
        /// Formats two uppercase hex digits per byte, 16 per line, with " | " between the two
        /// groups of 8. For example, 10 bytes give "02 41 42 43 44 45 46 47 | 48 03", and byte 17
        /// starts a new line. The capacity of 3 characters per byte covers each digit pair and its
        /// separator.
        /// </summary>
        private static string ToHex(byte[] data)
        {
            var result = new StringBuilder(data.Length * 3);
            for (int index = 0; index < data.Length; index++)
            {
                // Checked before the 8-byte case because 16 is also a multiple of 8, and the
                // newline must win there.
                if (index % 16 == 0 && index > 0)
                {
                    result.Append(Environment.NewLine);
                }
                else if (index % 8 == 0 && index > 0)
                {
                    result.Append(" | ");
                }
                else if (index > 0)
                {
                    result.Append(" ");
                }
                result.AppendFormat("{0:X2}", data[index]);
            }
            return result.ToString();
        }

        public virtual void Dispose()
        {
            _tcpClient?.Dispose();
        }
    }
}
