namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Server, port and timeouts that KeyCardDeviceTcpClient connects with; timeouts are in
    /// milliseconds.
    /// </summary>
    public class TcpClientSettings
    {
        public TcpClientSettings(string server, int port)
        {
            Server = server;
            Port = port;
        }

        public string Server { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Send timeout (default: 2000 ms)
        /// </summary>
        public int SendTimeout { get; set; } = 2000;

        /// <summary>
        /// Receive timeout (default: 3000 ms)
        /// </summary>
        public int ReceiveTimeout { get; set; } = 3000;
    }
}
