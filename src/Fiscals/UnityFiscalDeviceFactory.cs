/*
 * Resolves the fiscal device registered in the service locator under the given name and wraps it
 * in a FiscalDeviceWrapper. It then passes the configuration to the wrapper's Initialize, so
 * callers receive a device that is already initialized.
 */
using CommonServiceLocator;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
	public class UnityFiscalDeviceFactory : IFiscalDeviceFactory 
	{
		public UnityFiscalDeviceFactory() {}

		public IFiscalDeviceInterface CreateFiscalDevice(string deviceName, string configuration)
		{
            var device = new FiscalDeviceWrapper(ServiceLocator.Current.GetInstance<IFiscalDeviceInterface>(deviceName));
            device.Initialize(configuration);
            return device;
		}
	}
}
