using System;

namespace Jalbebex.Common.DeviceIntergration
{
    /// <summary>
    /// The nullable return allows a provider to return null when it has no rate for the currency or
    /// date.
    /// </summary>
    public interface ICurrencyExchangeRateProvider
    {
        /// <summary>
        /// Get exchange rate for currency on certain date.
        /// </summary>
        /// <param name="date">If set to null provides exchange rate for the current date.</param>
        decimal? GetExchangeRate(string currencyCode, DateTime? date = null);
    }
}
