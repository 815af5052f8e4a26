/*
 * Describes one fiscal printer command, built by CreateFiscalPrinterRequest and passed to
 * DoFiscalPrinterRequest: OperationType selects the action, and the other fields supply amount,
 * clerk, header and a raw or structured check.
 */
namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalPrinterRequest
    {
        FiscalDeviceOperationType OperationType { get; set; }

        /// <summary>
        /// Для каких ККМ должен работать это драйвер
        /// </summary>
        int DeviceId { get; set; }

        string PropertyCode { get; set; }
        string InvoiceNo { get; set; }
        string ClerkName { get; set; }
        string ClerkInn { get; set; }
        string HeaderText { get; set; }
        decimal Amount { get; set; }
        string RawCheck { get; set; }

        FiscalCheck Check { get; set; }
    }
}
