namespace Jalbebex.Common.DeviceIntergration.SerialPort
{
    /// <summary>
    /// Serial parameters used to build a SerialPortWrapper; parity, stop bits and handshake keep
    /// the SerialPort defaults.
    /// </summary>
    public class SerialPortSettings
    {
        /// <summary>
        /// Port to open
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// Baud Rate (Speed in Bit per Second:  1200, 2400, 9600 (default), 19200, 28800, 38400, 57600, and 115200 
        /// Used 4800 for Korean card decoder 
        /// </summary>
        public int BaudRate { get; set; }

        /// <summary>
        /// Gets or sets the standard number of bytes or bits per character (default = 8; some fiscal printers: 7)
        /// </summary>
        public int DataBits { get; set; }
        
        /// <summary>
        /// Write timeout (default: 2000 ms)
        /// </summary>
        public int WriteTimeout { get; set; }
        
        /// <summary>
        /// Default Read Timeout (default: 3000 ms)
        /// </summary>
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Defaults apply when no configuration is given: COM1, 9600 baud, 8 data bits, timeouts in
        /// milliseconds.
        /// </summary>
        public SerialPortSettings()
        {
            PortName = "COM1";
            BaudRate = 9600;
            DataBits = 8;
            WriteTimeout = 2000;
            ReadTimeout = 3000;
        }
    }
}
