/*
 * Key card device whose settings are serial port settings. It builds a port wrapper from them on
 * request.
 */
using Jalbebex.Common.DeviceIntergration.KeyCard;

namespace Jalbebex.Common.DeviceIntergration.SerialPort
{
    public abstract class SerialKeyCardDevice<T> : BaseKeyCardDevice<T> where T : SerialPortSettings, new()
    {
        /// <summary>
        /// DeviceSettings is set only by Initialize, so call that first. Each call returns a new,
        /// unopened wrapper that the caller must open and dispose. Being virtual, it lets a
        /// subclass supply another ISerialPort.
        /// </summary>
        public virtual ISerialPort GetSerialPort()
        {
            return new SerialPortWrapper(DeviceSettings);
        }
    }
}
