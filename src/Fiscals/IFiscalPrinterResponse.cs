/*
 * Returns a fiscal printer command's amount, message, terminal and check number; Attachments
 * carries Newtonsoft's JsonIgnore marker.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalPrinterResponse
    {

        decimal Amount { get; set; }
        string Message { get; set; }
        string TerminalId { get; set; }

        string FiscalCheckNo { get; set; }

        [JsonIgnore]
        List<Attachment> Attachments { get; set; }
    }
}
