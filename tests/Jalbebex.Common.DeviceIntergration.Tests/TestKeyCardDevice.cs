using Jalbebex.Common.DeviceIntergration.KeyCard;
using Jalbebex.Common.DeviceIntergration.SerialPort;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    /// <summary>
    /// A serial key-card driver, as the drivers build on SerialKeyCardDevice; its defaults name COM7.
    /// </summary>
    public class TestKeyCardDevice : SerialKeyCardDevice<SerialPortSettings>
    {
        public override KeyCardReadInfo ReadCard() => new KeyCardReadInfo();

        public override void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode)
        {
        }

        public override SerialPortSettings GetDefaultSettings() => new SerialPortSettings { PortName = "COM7" };
    }
}
