using Jalbebex.Common.DeviceIntergration.KeyCard;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    /// <summary>
    /// A TCP key-card driver, as the drivers build on KeyCardDeviceTcpClient: it sends and reads
    /// raw bytes through Stream.
    /// </summary>
    public class TestTcpClient : KeyCardDeviceTcpClient
    {
        public TestTcpClient(TcpClientSettings settings) : base(settings)
        {
        }

        public void Send(params byte[] data) => Stream.Write(data, 0, data.Length);

        public byte[] Receive(int count)
        {
            var data = new byte[count];
            for (var read = 0; read < count;)
                read += Stream.Read(data, read, count - read);
            return data;
        }
    }
}
