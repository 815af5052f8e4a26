/*
 * Builds a fiscal device from a device name and configuration text.
 */
namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalDeviceFactory
    {
        IFiscalDeviceInterface CreateFiscalDevice(string deviceName, string configuration);
    }
}
