using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.Logging;
using Newtonsoft.Json;
using PhoneNumbers;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    /// <summary>
    /// Вложения фискального чека
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Данные
        /// </summary>
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// Сведения о контрагенте
    /// </summary>
    public class ContragentInfo
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// ИНН
        /// </summary>
        public string Inn { get; set; }
        /// <summary>
        /// Индекс
        /// </summary>
        public string ZipCode { get; set; }
        /// <summary>
        /// Город
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Страна
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Адрес
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Наименование банка
        /// </summary>
        public string BankName { get; set; }
        /// <summary>
        /// Расчетный счёт
        /// </summary>
        public string BankAccountNumber { get; set; }
    }

    /// <summary>
    /// Base class for client-side ofd device interface wrappers.
    /// It implements IFiscalDeviceInterface, which is COM interface for dynamic wrappers.
    /// Dynamic wrappers can call device operations from this interface.
    /// </summary>
    /// <typeparam name="TSettings">Each device should have own <see cref="FiscalSettings"/> implementation</typeparam>
    public abstract class BaseFiscalDeviceInterface<TSettings> : IFiscalDeviceInterface, IHasSettings<TSettings>
        where TSettings : FiscalSettings, new()
    {
        protected static readonly ILog Log = LogManager.GetLogger("Fiscal");

        /// <summary>
        /// Gets device settings
        /// </summary>
        public TSettings DeviceSettings => _deviceSettings;

        private TSettings _deviceSettings;

        /// <summary>
        /// Gets status of the device with specified Id. Always set this method to
        /// get info about fiscal device status.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public abstract FiscalDeviceStatus GetStatus(int deviceId);

        protected abstract void PrintText(FiscalPrinterRequestResponse request);

        protected abstract void Sale(FiscalPrinterRequestResponse request);

        protected abstract void Refund(FiscalPrinterRequestResponse request);

        protected abstract void PutCash(FiscalPrinterRequestResponse request);

        protected abstract void TakeCash(FiscalPrinterRequestResponse request);

        protected abstract void GetCashboxAmount(FiscalPrinterRequestResponse request);

        protected abstract void Cancel(FiscalPrinterRequestResponse request);

        protected abstract void Report(FiscalPrinterRequestResponse request);

        /// <summary>
        /// Creates request to be able to set required fields.
        /// </summary>
        public IFiscalPrinterRequest CreateFiscalPrinterRequest()
        {
            return new FiscalPrinterRequestResponse();
        }
        /// <summary>
        /// Gets request and sends it to the OFD device. Response is then formed and return to client.
        /// It will throw exception in case of errors. Put request operation type specific methods in child classes.
        /// </summary>
        /// <param name="request">Request to send to device</param>
        /// <returns><see cref="FiscalPrinterRequestResponse"/> response which should be serialized and send back to caller</returns>
        public IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request)
        {
            // Requests from other IFiscalPrinterRequest types are refused, because the handlers
            // fill in the response on this same object.
            var fiscalRequest = request as FiscalPrinterRequestResponse;
            if (fiscalRequest == null)
                throw new ArgumentException("Expected request of type FiscalPrinterRequestResponse", "request");

            switch (request.OperationType)
            {
                case FiscalDeviceOperationType.PrintText:
                    PrintText(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.FiscalSale:
		            Sale(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.FiscalRefund:
                    Refund(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.PutCash:
                    PutCash(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.TakeCash:
                    TakeCash(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.GetCashboxAmount:
                    GetCashboxAmount(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.FiscalVoid:
                    Cancel(fiscalRequest);
                    break;
                case FiscalDeviceOperationType.StatusReport:
                case FiscalDeviceOperationType.XReport:
                case FiscalDeviceOperationType.ZReport:
                    Report(fiscalRequest);
                    break;
		        
                //Добавлено для АТОЛ
                case FiscalDeviceOperationType.OpenShift:
                    OpenShift(fiscalRequest);
                    break;
                default:
                    // Operations not handled above go to PerformOperation, which throws unless a
                    // subclass overrides it; it returns its own response object.
                    return PerformOperation(fiscalRequest);
            }
            // The request object doubles as the response; the handlers write their results into
            // it.
            return fiscalRequest;
        }

        /// <summary>
        /// Открытие смены для АТОЛ
        /// </summary>
        protected virtual void OpenShift(FiscalPrinterRequestResponse request)
        {
            throw new FiscalCommunicationException(string.Format("Unsupported fiscal operation type: {0}", request.OperationType));
        }

        protected virtual FiscalPrinterRequestResponse PerformOperation(FiscalPrinterRequestResponse request)
        {
            throw new FiscalCommunicationException(string.Format("Unsupported fiscal operation type: {0}", request.OperationType));
        }

        /// <summary>
        /// Initializes device using latest versions of settings. By default deserializes device settings from inline configuration (in xml format). 
        /// </summary>
        /// <param name="configuration">Xml configuration</param>
        public void Initialize(string configuration)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(TSettings));
            // An empty or null configuration leaves the settings as they were, which is null on
            // the first call, so the defaults below apply.
            if (!string.IsNullOrEmpty(configuration))
            {
                Log.Info("Initializing device with settings:\n" + configuration);
                using (StringReader reader = new StringReader(configuration))
                {
                    _deviceSettings = (TSettings)serializer.Deserialize(reader);
                }
            }

            // Settings also fall back to defaults when the XML deserializes to null.
            if (_deviceSettings == null)
            {
                _deviceSettings = new TSettings();
                Log.Info("Device initialized with default settings");

                try
                {
                    // A sample of the default settings is written next to the assembly. A write
                    // failure is only logged, so initialization still succeeds.
                    using (var fileWriter = new StreamWriter(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location),"Settings.Example.xml")))
                    {
                        serializer.Serialize(fileWriter, _deviceSettings);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Error serializing settings example", e);
                }
            }
        }

        protected virtual int MapTaxInt(FiscalCheckItem checkItem)
        {
            string mapped = MapTax(checkItem);
            int taxId;
            if (!int.TryParse(mapped, out taxId))
                throw new FiscalCommunicationException("Unable to convert mapped tax value '" + mapped + "' to integer value");
            
            return taxId;
        }
        protected virtual string MapTax(FiscalCheckItem checkItem)
        {
            Log.Trace($"Resolving tax mapping '{checkItem.TaxCode}' (id='{checkItem.TaxId}')");
            var checkItemTaxCode = checkItem.TaxCode ?? "";
            // Mapping is by TaxCode, and the first matching entry wins. A null code is matched as
            // an empty string.
            var mapping = DeviceSettings?.TaxMapping?.FirstOrDefault(tm => tm.From == checkItemTaxCode);
            if (mapping == null)
            {
                // An empty, unmapped code falls back to TaxId, even when TaxId is 0.
                if (checkItemTaxCode == "")
                {
                    // not mapped "" is the identity mapping, let's use the numeric id in this case
                    return checkItem.TaxId.ToString();
                }
                // A non-empty code with no mapping and TaxId 0 has nothing to fall back on, so it
                // throws instead of sending tax 0.
                if (checkItem.TaxId == 0)
                {
                    // we are lacking taxId for the proper mapping
                    throw new FiscalCommunicationException($"Unable to find tax mapping in device settings (map from '{checkItem.TaxCode}', id={checkItem.TaxId})");
                }
                return checkItem.TaxId.ToString();
            }
            Log.Info("Tax remapped from " + checkItem.TaxCode + " to " + mapping.MapTo);
            return mapping.MapTo;
        }
        protected virtual string MapTaxCode(FiscalCheckItem checkItem)
        {            
            Log.Trace($"Resolving tax mapping '{checkItem.TaxCode}' (id='{checkItem.TaxId}')");
            var checkItemTaxCode = checkItem.TaxCode ?? "";
            var mapping = DeviceSettings?.TaxMapping?.FirstOrDefault(tm => tm.From == checkItemTaxCode);
            // Unlike MapTax, this never uses TaxId; an unmapped code is returned as it was, null
            // included.
            return mapping?.MapTo ?? checkItem.TaxCode;
        }
        protected virtual int MapPaymentType(FiscalPaymentType paymentType)
        {
            return MapPaymentType((int) paymentType, (int) paymentType);
        }
        protected int MapPaymentType(int paymentId, int defaultValue)
        {
            // With no settings or no matching entry, defaultValue is used; the log line is written
            // even when nothing was remapped.
            int mapped = DeviceSettings?.PaymentMapping?.FirstOrDefault(a => a.From == paymentId)?.MapTo ?? defaultValue;
            Log.Info(string.Format("Payment type remapped from {0} to {1}", paymentId, mapped));
            return mapped;
        }
        protected uint GetCheckAgent(FiscalCheck check)
        {
            uint result = 0;
            // The agent types of all items are ORed into one mask; items without an agent or with
            // type 0 are skipped. The check-level Agent is not used.
            foreach (var item in check.CheckItems.Where(r => r.Agent != null && (uint) r.Agent.Type != 0))
            {
                result = result | (uint) item.Agent.Type;
            }
            return result;
        }
    }
}
