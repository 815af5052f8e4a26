/*
 * Fiscal driver whose request handlers only record their own name in Handled and keep the request
 * in LastRequest. A test can therefore pass a request through BaseFiscalDeviceInterface and see
 * which handler the base class dispatched it to. GetStatus always reports NotSupported. Public
 * wrappers expose the base class's protected tax, payment-type and agent mapping helpers.
 */
using System.Collections.Generic;
using Jalbebex.Common.DeviceIntergration.Fiscals;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    /// <summary>
    /// A driver built on BaseFiscalDeviceInterface, as the drivers are: it records which handler
    /// took each request and leaves TerminalId empty.
    /// </summary>
    public class TestFiscalDriver : BaseFiscalDeviceInterface<FiscalSettings>
    {
        /// <summary>
        /// Handler names are kept in call order and never cleared; LastRequest holds only the most
        /// recent request.
        /// </summary>
        public readonly List<string> Handled = new List<string>();
        public FiscalPrinterRequestResponse LastRequest;

        public override FiscalDeviceStatus GetStatus(int deviceId) => FiscalDeviceStatus.NotSupported;

        protected override void PrintText(FiscalPrinterRequestResponse request) => Take("PrintText", request);
        protected override void Sale(FiscalPrinterRequestResponse request) => Take("Sale", request);
        protected override void Refund(FiscalPrinterRequestResponse request) => Take("Refund", request);
        protected override void PutCash(FiscalPrinterRequestResponse request) => Take("PutCash", request);
        protected override void TakeCash(FiscalPrinterRequestResponse request) => Take("TakeCash", request);
        protected override void GetCashboxAmount(FiscalPrinterRequestResponse request) => Take("GetCashboxAmount", request);
        protected override void Cancel(FiscalPrinterRequestResponse request) => Take("Cancel", request);
        protected override void Report(FiscalPrinterRequestResponse request) => Take("Report", request);
        protected override void OpenShift(FiscalPrinterRequestResponse request) => Take("OpenShift", request);

        /// <summary>
        /// Public pass-throughs, since MapTax, MapTaxInt, MapPaymentType and GetCheckAgent are not
        /// callable from outside a derived class.
        /// </summary>
        public string Tax(FiscalCheckItem item) => MapTax(item);
        public int TaxInt(FiscalCheckItem item) => MapTaxInt(item);
        public int Payment(FiscalPaymentType type) => MapPaymentType(type);
        public uint Agent(FiscalCheck check) => GetCheckAgent(check);

        /// <summary>
        /// Shared by all nine handler overrides.
        /// </summary>
        private void Take(string handler, FiscalPrinterRequestResponse request)
        {
            Handled.Add(handler);
            LastRequest = request;
        }
    }
}
