/*
 * Exposes typed fiscal settings, covariant so a derived type reads as its base.
 */
namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public interface IHasSettings<out TSettings> where TSettings : FiscalSettings
    {
        TSettings DeviceSettings { get; }
    }

}
