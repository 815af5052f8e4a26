/*
 * Emulates a fiscal printer that only validates receipts and hands out numbers. Initialize reads
 * ConsoleOptions from XML. CreateFiscalPrinterRequest supplies the object that
 * DoFiscalPrinterRequest later fills in and returns as the response. Each request checks the tax
 * codes of its items through MapTax, then rejects negative prices and any mismatch between item
 * and payment totals. An accepted request receives the next receipt number and a fixed terminal
 * id. GetStatus always reports the same three status items.
 */
using System.Linq;

using Common.Logging;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace Jalbebex.Common.DeviceIntergration.Fiscals.Emulator
{
    public class FiscalConsoleEmulator : IFiscalDeviceInterface, IHasSettings<ConsoleOptions>
    {
        protected static ILog Log = LogManager.GetLogger(typeof(FiscalConsoleEmulator));

        private ConsoleOptions _deviceSettings;
        /// <summary>
        /// Static, so every emulator instance in the process shares one counter. It starts at 1,
        /// and Initialize does not reset it.
        /// </summary>
        private static int _checkNo = 1;

        public ConsoleOptions DeviceSettings => _deviceSettings;

        public void Initialize(string configuration)
        {
            Log.Info("Конфигурация фискального интерфейса: " + configuration);

            var xmlSerializer = new XmlSerializer(typeof(ConsoleOptions));

            // A null or empty configuration leaves the settings as they were, which is null on a
            // fresh instance. MapTax then finds no tax mappings.
            if (!string.IsNullOrEmpty(configuration))
            {
                Log.Info("Initializing device with settings:\n" + configuration);

                using (var reader = new StringReader(configuration))
                {
                    _deviceSettings = (ConsoleOptions)xmlSerializer.Deserialize(reader);
                }
            }
        }

        public IFiscalPrinterRequest CreateFiscalPrinterRequest()
        {
            return new FiscalPrinterRequestResponse();
        }

        public IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request)
        {
            Log.Info("Обработка фискальной операции: " + request.OperationType.ToString());

            // The request must be the object made by CreateFiscalPrinterRequest; any other
            // implementation fails this cast with an InvalidCastException.
            var response = (FiscalPrinterRequestResponse)request;

            if (request.Check != null && request.Check.CheckItems != null)
            {
                foreach (var checkItem in request.Check.CheckItems)
                {
                    // Called here so that an item with a tax code but no mapping and a TaxId of 0
                    // throws before any other check runs.
                    MapTax(checkItem);
                }
            }

            Log.Info(request);


            if (request.Check != null && request.Check.CheckItems != null)
            {
                if (request.Check.CheckItems.Any(ci => ci.ItemPrice < 0))
                {
                    throw new FiscalCommunicationException("Стоимость товара не может быть отрицательной");
                }

                // Totals must match exactly. For example, items at 100 × 2 and 50 × 1 give 250, so
                // the payments must also add up to 250.
                var sum = request.Check.CheckItems.Sum(ci => ci.ItemPrice*ci.Quantity);
                var payments = request.Check.Payments.Sum(p => p.PaymentAmount);
                if (sum != payments)
                {
                    throw new FiscalCommunicationException("Сумма оплат и позиций чека не совпадает");
                }
            }

            // The number is taken once the checks pass, so a rejected receipt uses up none.
            response.FiscalCheckNo = (_checkNo++).ToString();
            response.TerminalId = "1234567";

            return response;
        }

        /// <summary>
        /// Заменяет код налога на код принимаемый устройством.
        /// </summary>
        /// <param name="checkItem">Позиция чека для обработки.</param>
        /// <returns>
        /// Код налога.
        /// </returns>
        protected virtual string MapTax(FiscalCheckItem checkItem)
        {
            Log.Info($"Resolving tax mapping '{checkItem.TaxCode}' (id='{checkItem.TaxId}')");

            var taxCode = checkItem.TaxCode ?? "";
            // A null tax code is treated as "" and compared exactly against each configured From
            // value.
            var m = DeviceSettings?.TaxMapping?.FirstOrDefault(tm => tm.From == taxCode);
            if (m == null)
            {
                // If no mapping is found, both an empty code and a code with a non-zero TaxId fall
                // back to TaxId. For example, code "A" with TaxId 3 gives "3". Code "A" with TaxId
                // 0 throws.
                if (taxCode == "")
                {
                    // TAX string is empty
                    return checkItem.TaxId.ToString();
                }
                else
                {
                    if (checkItem.TaxId == 0)
                    {
                        throw new FiscalCommunicationException($"Unable to find tax mapping in device settings (map from '{checkItem.TaxCode}', id={checkItem.TaxId})");
                    }

                    // Not empty string
                    return checkItem.TaxId.ToString();
                }
            }

            Log.Info("Tax remapped from " + checkItem.TaxCode + " to " + m.MapTo);
            return m.MapTo;
        }

        public FiscalDeviceStatus GetStatus(int deviceId)
        {
            // The same three items come back whatever deviceId is passed.
            return new FiscalDeviceStatus(
                new FiscalDeviceStatusItem("Состояние", "OK", ItemStatus.Ok),
                new FiscalDeviceStatusItem("Бумаги", "Маловато", ItemStatus.Warn),
                new FiscalDeviceStatusItem("Заряд батареи", "1%", ItemStatus.Error)
            );

        }

        private delegate void SafeCallDelegate();
    }

    public class ConsoleOptions : FiscalSettings
    {
    }
}
