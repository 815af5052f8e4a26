/*
 * Exercises the key-card side: the emulator's write dialog, the driver's settings loading, the
 * serial port built from those settings, and the TCP client's byte exchange. The encoder on the
 * other end of that exchange is simulated by a local TcpListener. The dialog test starts a
 * WinForms timer that finds the open form, reads its boxes and clicks OK, because WriteCard blocks
 * in ShowDialog until the form closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Jalbebex.Common.DeviceIntergration.KeyCard;
using Jalbebex.Common.DeviceIntergration.SerialPort;
using Xunit;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    public class KeyCardTests
    {
        [Fact]
        public void EmulatorShowsTheCardItWrites()
        {
            string[] shown = null;
            // A Windows Forms timer ticks through the UI thread's message loop, which ShowDialog
            // keeps pumping, so the tick runs while WriteCard is blocked.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, args) =>
            {
                var form = Application.OpenForms.OfType<KeyCardEntryForm>().SingleOrDefault();
                // Early ticks can fire before the dialog has opened; they return and wait for the
                // next tick.
                if (form == null)
                    return;
                // The timer is stopped before the click so that no later tick touches the closed
                // form.
                timer.Stop();
                // Boxes are looked up by Name and only read-only ones are kept, so a renamed or
                // editable box shortens the array and fails the equality check below.
                shown = new[] { "tbRoomNo", "tbGuestName", "tbValidFrom", "tbValidTo" }
                    .Select(name => form.Controls[name]).Where(c => ((TextBox)c).ReadOnly).Select(c => c.Text).ToArray();
                ((Button)form.Controls["button1"]).PerformClick();
            };
            timer.Start();
            var emulator = new KeyCardDeviceEmulator();

            emulator.WriteCard(new KeyCardInfo { RoomNo = "101", GuestName = "Петрова Анна", ValidFrom = new DateTime(2026, 12, 14, 14, 0, 0), ValidTo = new DateTime(2026, 12, 16, 12, 0, 0) },
                "admin", CardCreationMode.CreateNew);

            timer.Dispose();
            // Both times appear in dd.MM.yyyy HH:mm, the format Show applies.
            Assert.Equal(new[] { "101", "Петрова Анна", "14.12.2026 14:00", "16.12.2026 12:00" }, shown);
            // Clicking OK closed the dialog and Show disposed it, so no instance is left in
            // OpenForms.
            Assert.Empty(Application.OpenForms.OfType<KeyCardEntryForm>());
            // The emulator only writes cards; ReadCard reports the operation as unsupported
            // through the status text instead of throwing.
            Assert.Equal("Операция не поддерживается", emulator.ReadCard().KeyCardStatus);
        }

        [Fact]
        public void DriverSettingsComeFromXmlOrDefaults()
        {
            var device = new TestKeyCardDevice();
            // Values given in the XML come back exactly as written.
            device.Initialize("<SerialPortSettings><PortName>COM4</PortName><BaudRate>4800</BaudRate></SerialPortSettings>");
            Assert.Equal("COM4", device.DeviceSettings.PortName);
            Assert.Equal(4800, device.DeviceSettings.BaudRate);

            var example = Path.Combine(Path.GetDirectoryName(typeof(TestKeyCardDevice).Assembly.Location), "Settings.Example.xml");
            // With the example file removed, empty settings fall back to the default port COM7 and
            // the example file is written out again.
            File.Delete(example);
            var defaults = new TestKeyCardDevice();
            defaults.Initialize("");
            Assert.Equal("COM7", defaults.DeviceSettings.PortName);
            Assert.Contains("<PortName>COM7</PortName>", File.ReadAllText(example));

            // Truncated XML is not swallowed: it surfaces as the InvalidOperationException thrown
            // by XmlSerializer.
            Assert.Throws<InvalidOperationException>(() => new TestKeyCardDevice().Initialize("<SerialPortSettings><PortName>"));
        }

        [Fact]
        public void SerialPortIsBuiltFromTheDeviceSettings()
        {
            var device = new TestKeyCardDevice();
            // A port name that cannot exist makes Open fail on any machine without touching real
            // hardware, while the configured values can still be read back from the wrapper.
            device.Initialize("<SerialPortSettings><PortName>/dev/ttyNoSuchPort</PortName><BaudRate>4800</BaudRate><ReadTimeout>500</ReadTimeout></SerialPortSettings>");

            using (var port = device.GetSerialPort())
            {
                var wrapper = Assert.IsType<SerialPortWrapper>(port);
                Assert.Equal("/dev/ttyNoSuchPort", wrapper.PortName);
                Assert.Equal(4800, wrapper.Port.BaudRate);
                Assert.Equal(500, wrapper.Port.ReadTimeout);
                Assert.ThrowsAny<IOException>(() => port.Open());
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void TcpClientExchangesBytesWithTheEncoder()
        {
            // Port 0 lets the operating system choose a free port, which is then read back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The client connects in its constructor, so AcceptTcpClient finds a connection
                // already pending.
                using (var client = new TestTcpClient(new TcpClientSettings("127.0.0.1", port) { SendTimeout = 1500, ReceiveTimeout = 2500 }))
                using (var encoder = listener.AcceptTcpClient())
                {
                    Assert.Equal(1500, client.SendTimeout);
                    Assert.Equal(2500, client.ReceiveTimeout);

                    // STX, one payload byte and ETX go out exactly as given, with no framing or
                    // checksum added by Send.
                    client.Send(KeyCardDeviceTcpClient.CtrlCodes.STX, 0x31, KeyCardDeviceTcpClient.CtrlCodes.ETX);
                    var received = new byte[3];
                    Assert.Equal(3, encoder.GetStream().Read(received, 0, 3));
                    Assert.Equal(new byte[] { 0x02, 0x31, 0x03 }, received);

                    // The simulated encoder answers with a single ACK byte, which Receive(1)
                    // returns.
                    encoder.GetStream().Write(new[] { KeyCardDeviceTcpClient.CtrlCodes.ACK }, 0, 1);
                    Assert.Equal(new byte[] { 0x06 }, client.Receive(1));
                }
            }
            finally
            {
                // Stopping in finally releases the port even when an assert fails.
                listener.Stop();
            }
        }

        [Fact]
        public void TcpClientThrowsWhenNothingListens()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener leaves a port that was free a moment ago with nothing
            // listening on it, so the connection is refused.
            listener.Stop();

            // The constructor connects eagerly and lets the SocketException propagate to the
            // caller.
            Assert.Throws<SocketException>(() => new TestTcpClient(new TcpClientSettings("127.0.0.1", port)));
        }
    }
}
