using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public class FiscalCommunicationException : System.ApplicationException
    {
        /// <summary>
        /// Gets fiscal operation error type
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Gets fiscal operation error code
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="FiscalCommunicationException"/> based on provided error code
        /// </summary>
        /// <param name="errorCode">Common KKT and driver error code</param>
        public FiscalCommunicationException(FiscalPrinterErrorType errorCode) : base(GetMessageFromCode(errorCode))
        {
            // The enum value is kept as an int; ErrorType stays null with this constructor.
            ErrorCode = (int) errorCode;
        }

        private static string GetMessageFromCode(FiscalPrinterErrorType errorCode)
        {
            // Single() throws when no public field of the enum has this value, so a code outside
            // the enum fails here rather than giving the fallback message.
            var description = typeof (FiscalPrinterErrorType)
                .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField)
                .Where(a => (FiscalPrinterErrorType) (a.GetValue(null)) == errorCode)
                .Single()
                .GetCustomAttributes(typeof (DescriptionAttribute), true)
                .FirstOrDefault();

            if (description != null)
                return (description as DescriptionAttribute).Description;

            // Used when the matching field has no Description attribute.
            return "Неизвестная ошибка";
        }

        public FiscalCommunicationException()
        {

        }
        public FiscalCommunicationException(string message, Exception inner) : base(message, inner)
        {
        }
        public FiscalCommunicationException(string message) : base(message)
        {
        }
        public FiscalCommunicationException(string errorType, int errorCode, string message)
            : base(string.Format("{0}({1}): {2}", errorType, errorCode, message))
        {
            ErrorType = errorType;
            ErrorCode = errorCode;
        }
        public FiscalCommunicationException(int errorCode, string message)
            : base(message)
        {
            ErrorType = "GeneralError";
            ErrorCode = errorCode;
        }

        public override string ToString()
        {
            return string.Format("{0}, ErrorType = {1}, Code = {2}, Message = {3}", GetType(), ErrorType, ErrorCode, Message);
        }
    }

    /// <summary>
    /// Fiscal device status info with list of status items
    /// </summary>
    public class FiscalDeviceStatus
    {
        /// <summary>
        /// Gets array of status items
        /// </summary>
        public FiscalDeviceStatusItem[] Items { get; }

        /// <summary>
        /// A shared instance with a single Error item. It is a public, non-readonly static field,
        /// so code can replace it.
        /// </summary>
        public static FiscalDeviceStatus NotSupported = new FiscalDeviceStatus(new FiscalDeviceStatusItem("Not supported"));

        public FiscalDeviceStatus(params FiscalDeviceStatusItem[] items)
        {
            Items = items;
        }
    }

    /// <summary>
    /// Status info element
    /// </summary>
    public class FiscalDeviceStatusItem
    {
        /// <summary>
        /// Gets name of the parameter
        /// </summary>
        public string Parameter { get; }

        /// <summary>
        /// Gets value of the parameter
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Gets status of the parameter
        /// </summary>
        public ItemStatus Status { get; }

        /// <summary>
        /// A parameter with no value is reported as an error.
        /// </summary>
        public FiscalDeviceStatusItem(string parameter)
            : this(parameter, null, ItemStatus.Error)
        {

        }

        public FiscalDeviceStatusItem(string parameter, string value)
            : this(parameter, value, ItemStatus.Ok)
        {

        }

        public FiscalDeviceStatusItem(string parameter, string value, ItemStatus status)
        {
            Parameter = parameter;
            Value = value;
            Status = status;
        }
    }

    /// <summary>
    /// Fiscal device wrapper, which dispatches client calls to appropriate location(s):
    /// server, device or both
    /// </summary>
    public class FiscalDeviceWrapper: IFiscalDeviceInterface
    {
        private readonly IFiscalDeviceInterface _interface;

        private IFiscalPrinterRequest request;
        private static ILog Log = LogManager.GetLogger<FiscalDeviceWrapper>();
        
        public FiscalDeviceWrapper(IFiscalDeviceInterface @interface)
        {
            _interface = @interface;
        }

        public void Initialize(string configuration)
        {
            _interface.Initialize(configuration);
        }

        /// <summary>
        /// Gets status of the device with specified Id. Always set this method to
        /// get info about fiscal device status.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public FiscalDeviceStatus GetStatus(int deviceId)
        {
            return _interface.GetStatus(deviceId);
        }

        /// <summary>
        /// Creates request to be able to set required fields.
        /// </summary>
        public IFiscalPrinterRequest CreateFiscalPrinterRequest()
        {
            return _interface.CreateFiscalPrinterRequest();
        }

        public IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request)
        {
            Log.Info("Performing printer request -->\n" + JsonConvert.SerializeObject(request, Formatting.Indented));

            LogMessage("req", request);
            // Kept in a field so DivideCheckItem can reach the check. The field is shared, so
            // overlapping calls on one wrapper would overwrite each other's request.
            this.request = request;

            if (request.OperationType == FiscalDeviceOperationType.FiscalSale ||
                request.OperationType == FiscalDeviceOperationType.FiscalRefund)
            {
                if (request.Check?.CheckItems != null)
                {
                    foreach (var item in request.Check.CheckItems)
                    {
                        // For AtolOnline driver
                        if (item.ItemPriceBeforeDiscount < item.ItemPrice)
                        {
                            item.ItemPriceBeforeDiscount = item.ItemPrice;
                        }
                    }
                }
            }
            
            // The first check runs on the totals as sent. Bonus payments still count as payments
            // here, so items must sum to all payments, bonus included.
            Validate(request.Check);

            if (!string.IsNullOrEmpty(request?.Check?.CustomerPhone))
            {
                // Validation
                request.Check.CustomerPhone = FormatPhone(request.Check.CustomerPhone);
            }

            if (request.OperationType == FiscalDeviceOperationType.FiscalSale ||
                request.OperationType == FiscalDeviceOperationType.FiscalRefund)
            {
                // The bonus step runs only for sale or refund, and only when some bonus payment is
                // nonzero.
                if (request.Check?.Payments?.Any(p => p.PaymentType == FiscalPaymentType.Bonus && p.PaymentAmount != 0) == true)
                {
                    // We have bonus payment, need to add discount
                    decimal bonusAmount = request.Check.Payments.Where(p => p.PaymentType == FiscalPaymentType.Bonus)
                        .Sum(p => p.PaymentAmount);
                    decimal fullAmount = request.Check.Payments.Sum(p => p.PaymentAmount);

                    Log.Info($"There is bonus payment ({bonusAmount} of {fullAmount}) in check, adding discount to all positions...");

                    // The share of the check paid by bonus. Example: 300 bonus of 1000 in all
                    // gives 0.3, so a 100.00 price becomes 70.00. fullAmount is not zero here,
                    // because a nonzero bonus with no other payments passed the first Validate.
                    decimal coef = bonusAmount/fullAmount;

                    foreach (var checkItem in request.Check.CheckItems)
                    {
                        // A pre-discount price of zero is taken as unset and filled from the
                        // current price before the bonus discount lowers it.
                        if (checkItem.ItemPriceBeforeDiscount == 0)
                            checkItem.ItemPriceBeforeDiscount = checkItem.ItemPrice;

                        // Each price is rounded to kopecks separately, so the discounted total can
                        // miss fullAmount minus bonusAmount by a few hundredths; the diff step
                        // below takes up that remainder.
                        checkItem.ItemPrice = Math.Round(checkItem.ItemPrice*(1 - coef), 2);
                    }

                    // Exclude Bonus payment, as there is discount
                    request.Check.Payments = request.Check.Payments.Where(p => !(p.PaymentType == FiscalPaymentType.Bonus)).ToList();
                    
                    // diff is what is still owed after the bonus, minus the new item total; it is
                    // added to the last position so the second Validate finds items equal to
                    // payments.
                    var diff = fullAmount - bonusAmount - request.Check.CheckItems.Sum(c => c.ItemPrice * c.Quantity);
                    if (diff != 0)
                    {
                        // Last() throws when a check has payments but no items. DivideCheckItem
                        // may remove this item and append two new ones at the end of the list.
                        var lastItem = request.Check.CheckItems.Last(); //update may be inside DivideCheckItem
                        DivideCheckItem(diff, lastItem);
                    }
                }
            }

            // This check runs after the bonus change, so the device gets only a check whose items
            // and payments agree and whose payments are not negative.
            Validate(request.Check); // Validation after change

            IFiscalPrinterResponse res = _interface.DoFiscalPrinterRequest(request);
            LogMessage("res", res);
            Log.Info("<-- Printer result\n" + JsonConvert.SerializeObject(res, Formatting.Indented));

            if (string.IsNullOrEmpty(res.TerminalId))
            {
                // TerminalId is filled only when the device left it empty and exposes
                // FiscalSettings; the serial number comes first, then the device id.
                IHasSettings<FiscalSettings> settings = _interface as IHasSettings<FiscalSettings>;
                if (settings != null)
                    res.TerminalId = settings.DeviceSettings.SerialNo ?? request.DeviceId.ToString();
            }

            return res;
        }

        /// <summary>
        /// Логирование в json для отладки печати чеков
        /// </summary>
        public static void LogMessage(string name, object msg)
        {
            try
            {
                // Files are grouped in one folder per day under logs/fiscal next to the entry
                // assembly. GetEntryAssembly can be null in some hosts; the catch below then turns
                // that into a warning.
                var logDir = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "logs", "fiscal", DateTime.Today.ToString("yyyy-MM-dd"));
                if (!Directory.Exists(logDir))
                    Directory.CreateDirectory(logDir);

                // The time stamp goes down to hundredths of a second; two writes with the same
                // name in the same hundredth overwrite each other.
                var fileName = DateTime.Now.ToString("yyyy-MM-dd HHmmssff") + " " + name + ".json";
                File.WriteAllText(Path.Combine(logDir, fileName), JsonConvert.SerializeObject(msg, Formatting.Indented));
            }
            catch (Exception ex)
            {
                Log.Warn($"Unable to log request/response", ex);
            }
        }

        private string FormatPhone(string rawPhone)
        {
            try
            {
                // Numbers with no country prefix are read as Russian. The result is written as
                // plus, country code and national number. On a parse error the raw text is
                // returned unchanged.
                PhoneNumbers.PhoneNumber pn = PhoneNumbers.PhoneNumberUtil.GetInstance().Parse(rawPhone, "RU");
                return $"+{pn.CountryCode}{pn.NationalNumber}";
            }
            catch (Exception e)
            {
                Log.WarnFormat("Failed to format phone number: {0}", e, rawPhone);
            }
            return rawPhone;
        }

        private void DivideCheckItem(decimal diff, FiscalCheckItem lastItem)
        {
            // request is set by DoFiscalPrinterRequest before this call; without it there is no
            // list to split the item in.
            if (request == null) return;

            // A quantity of 1 or less takes diff divided by the quantity in its price, so its total
            // changes by diff. Otherwise one unit is split off so the rounding difference is not
            // multiplied by the quantity.
            if (lastItem.Quantity > 1)
            {
                // Removal comes first so the two replacement items are the only copies of this
                // position. Both keep every field of the item but price and quantity.
                request.Check.CheckItems.Remove(lastItem);

                DivideLastCheckItem(lastItem, diff, true);
                // The two calls add lastItem's quantity minus one at the old price, then one unit
                // at the price plus diff. Example: 3 at 33.33 with diff 0.01 becomes 2 at 33.33
                // and 1 at 33.34, 99.00 in all.
                DivideLastCheckItem(lastItem, diff, false);
            }
            else
            {
                lastItem.ItemPrice += diff / lastItem.Quantity;
            }

        }

        private void DivideLastCheckItem(FiscalCheckItem checkItem, decimal diff, bool firstPart = true)
        {
            // The first part keeps the old price; the single split-off unit takes the difference,
            // rounded to two decimals.
            decimal itemPrice = firstPart ? checkItem.ItemPrice : Math.Round(checkItem.ItemPrice + diff, 2);
            decimal itemQuantity = firstPart ? checkItem.Quantity - 1 : 1;

            FiscalCheckItem newItem = JsonConvert.DeserializeObject<FiscalCheckItem>(JsonConvert.SerializeObject(checkItem));
            newItem.ItemPrice = itemPrice;
            newItem.Quantity = itemQuantity;

            request.Check.CheckItems.Add(newItem);
        }

        /// <summary>
        /// Общая валидация запроса на печать
        /// </summary>
        private void Validate(FiscalCheck check)
        {
            if (check?.Payments != null && check.CheckItems != null)
            {
                var totalItemsSum =
                    check.CheckItems.Sum(
                        i => i.ItemPrice*i.Quantity);
                var paymentsSum = check.Payments.Sum(p => p.PaymentAmount);

                // Exact decimal equality, with no tolerance; any kopeck difference throws.
                if (totalItemsSum != paymentsSum)
                {
                    throw new FiscalCommunicationException($"Amount of items ({totalItemsSum}) and payments ({paymentsSum}) does not match");
                }
            }
            if (check?.Payments != null)
            {
                if (check.Payments.Any(p => p.PaymentAmount < 0))
                {
                    throw new FiscalCommunicationException("Payment cannot have negative amount");
                }
            }
        }
    }
}
