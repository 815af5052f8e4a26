/*
 * Runs one fiscal request from the command line against the console emulator. It registers the
 * emulator in a Unity container under its known interface name, then builds the device from the
 * settings file (second argument), fills a request from the JSON file (first argument), sends it
 * and prints the device status and the response.
 */
using System;
using System.IO;
using CommonServiceLocator;
using Jalbebex.Common.DeviceIntergration.Fiscals;
using Jalbebex.Common.DeviceIntergration.Fiscals.Emulator;
using Newtonsoft.Json;
using Unity;

namespace Jalbebex.Common.DeviceIntergration.FiscalExample
{
    /// <summary>
    /// Does the host application's part for a fiscal request: registers the console emulator,
    /// creates the device by its name and sends one request to it.
    /// Usage: FiscalExample.exe request.json settings.xml
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var container = new UnityContainer();
            container.RegisterType<IFiscalDeviceInterface, FiscalConsoleEmulator>(KnownDeviceInterfaces.FiscalConsoleEmulator);
            // The locator provider must be set before the device is created, so that lookups
            // through ServiceLocator see the registration above.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));

            try
            {
                var device = new UnityFiscalDeviceFactory().CreateFiscalDevice(KnownDeviceInterfaces.FiscalConsoleEmulator, File.ReadAllText(args[1]));
                var request = device.CreateFiscalPrinterRequest();
                // PopulateObject only overwrites properties present in the JSON; the others keep
                // the values that CreateFiscalPrinterRequest gave them.
                JsonConvert.PopulateObject(File.ReadAllText(args[0]), request);

                var response = device.DoFiscalPrinterRequest(request);
                foreach (var item in device.GetStatus(request.DeviceId).Items)
                {
                    Console.WriteLine($"{item.Parameter}: {item.Value} ({item.Status})");
                }
                Console.WriteLine(response);
                return 0;
            }
            catch (FiscalCommunicationException e)
            {
                // Exit code 1 covers only communication failures; any other exception, such as a
                // missing argument or file, is not caught here.
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
