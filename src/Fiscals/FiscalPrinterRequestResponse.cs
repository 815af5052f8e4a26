/*
 * One object serves as both request and response. A device can fill in TerminalId, FiscalCheckNo
 * and the other result fields on the request it received and return it unchanged in type. ToString
 * renders the object as indented JSON for logging.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public class FiscalPrinterRequestResponse : IFiscalPrinterRequest, IFiscalPrinterResponse
    {
        public FiscalDeviceOperationType OperationType { get; set; }

        public int DeviceId { get; set; }
        public string PropertyCode { get; set; }
        public string ClerkName { get; set; }
        public string ClerkInn { get; set; }
        public string HeaderText { get; set; }

        /// <summary>
        /// Implemented explicitly for each interface, so the request Amount and the response Amount
        /// are separate values. Each can be reached only through a cast to its own interface.
        /// </summary>
        decimal IFiscalPrinterRequest.Amount { get; set; }
        public string Message { get; set; }
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();

        public string TerminalId { get; set; }
        public string FiscalCheckNo { get; set; }
        public string RawCheck { get; set; }
        public FiscalCheck Check { get; set; }
        
        decimal IFiscalPrinterResponse.Amount { get; set; }
        public string InvoiceNo { get; set; }

        public override string ToString()
        {
            // Null properties are left out of the JSON, while properties holding default values
            // such as 0 or false are kept.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Include,
                TypeNameHandling = TypeNameHandling.None,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple
            });
        }        
    }
}
