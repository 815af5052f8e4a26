/*
 * Drives fiscal devices the way the host does. A driver is registered under a name in a test
 * service locator, UnityFiscalDeviceFactory resolves and initializes it, and the returned wrapper
 * checks and rewrites each sale before passing it on. Sale, Item and Cash build requests with a
 * fixed device id of 7 and simple price and quantity pairs, so totals are easy to trace.
 * TestFiscalDriver keeps the handlers it reached in Handled and the last forwarded request in
 * LastRequest, which shows what the wrapper actually sent. The console emulator is used with a
 * settings XML that maps Vat20 to tax 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using Jalbebex.Common.DeviceIntergration.Fiscals;
using Jalbebex.Common.DeviceIntergration.Fiscals.Emulator;
using Xunit;

#pragma warning disable 618 // TaxId is obsolete but still mapped

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    public class FiscalTests
    {
        /// <summary>
        /// Maps the check tax code Vat20 to device tax 1; an item with any other code and no TaxId
        /// fails in the emulator, as the Vat0 case at the end shows.
        /// </summary>
        private const string EmulatorSettings = "<ConsoleOptions><TaxMapping><TaxMapping From=\"Vat20\" MapTo=\"1\" /></TaxMapping></ConsoleOptions>";

        /// <summary>
        /// Creates the device the way the host does: by name, through the service locator.
        /// </summary>
        private static IFiscalDeviceInterface Create(IFiscalDeviceInterface driver, string configuration)
        {
            // The locator provider is process-wide state: each Create replaces it, and the factory
            // resolves whatever driver instance was last registered under "Test".
            ServiceLocator.SetLocatorProvider(() => new TestServiceLocator().Register("Test", () => driver));
            return new UnityFiscalDeviceFactory().CreateFiscalDevice("Test", configuration);
        }

        /// <summary>
        /// Builds the sale on the request object that the device itself creates. DeviceId 7 is the
        /// value that TerminalId falls back to when no SerialNo is configured.
        /// </summary>
        private static IFiscalPrinterRequest Sale(IFiscalDeviceInterface device, FiscalCheckItem[] items, params FiscalCheckPayment[] payments)
        {
            var request = device.CreateFiscalPrinterRequest();
            request.OperationType = FiscalDeviceOperationType.FiscalSale;
            request.DeviceId = 7;
            request.Check = new FiscalCheck { CheckItems = items.ToList(), Payments = payments.ToList() };
            return request;
        }

        /// <summary>
        /// Every item shares the same id, the same name and a zero fourth constructor argument, and
        /// defaults to Vat20, so only price, quantity and tax code differ between cases.
        /// </summary>
        private static FiscalCheckItem Item(decimal price, decimal quantity, string taxCode = "Vat20")
        {
            return new FiscalCheckItem("I1", "Номер", price, 0m) { Quantity = quantity, TaxCode = taxCode };
        }

        private static FiscalCheckPayment Cash(decimal amount) => new FiscalCheckPayment(FiscalPaymentType.Cash, amount);

        [Fact]
        public void DeviceCreatedByNameTakesASale()
        {
            ServiceLocator.SetLocatorProvider(() => new TestServiceLocator()
                .Register<IFiscalDeviceInterface>(KnownDeviceInterfaces.FiscalConsoleEmulator, () => new FiscalConsoleEmulator()));

            // Resolves the device by the known emulator name and applies the settings; the type
            // assert below shows the factory hands back a FiscalDeviceWrapper rather than the
            // registered emulator.
            var device = new UnityFiscalDeviceFactory().CreateFiscalDevice(KnownDeviceInterfaces.FiscalConsoleEmulator, EmulatorSettings);
            // Vat20 with no tax id passes only through the mapping in the settings.
            var response = device.DoFiscalPrinterRequest(Sale(device, new[] { Item(100m, 2) }, Cash(200m)));

            Assert.IsType<FiscalDeviceWrapper>(device);
            Assert.False(string.IsNullOrEmpty(response.FiscalCheckNo));
            Assert.Equal("1234567", response.TerminalId);
        }

        [Fact]
        public void StatusComesFromTheDevice()
        {
            var status = Create(new FiscalConsoleEmulator(), EmulatorSettings).GetStatus(1);

            // GetStatus(1) on the emulator yields exactly three items, one per status level, in
            // the order Ok, Warn, Error.
            Assert.Equal(new[] { ItemStatus.Ok, ItemStatus.Warn, ItemStatus.Error }, status.Items.Select(i => i.Status).ToArray());
        }

        [Fact]
        public void WrapperRejectsUnmatchedAndNegativePayments()
        {
            var driver = new TestFiscalDriver();
            var device = Create(driver, "");

            // 3 × 100 = 300 against 200 paid, so the wrapper refuses the sale.
            var mismatch = Assert.Throws<FiscalCommunicationException>(() => device.DoFiscalPrinterRequest(Sale(device, new[] { Item(100m, 3) }, Cash(200m))));
            Assert.Equal("Amount of items (300) and payments (200) does not match", mismatch.Message);
            // 150 + (−50) = 100 equals the item total, so this rejection comes from the negative
            // payment alone, not from a mismatch.
            var negative = Assert.Throws<FiscalCommunicationException>(() => device.DoFiscalPrinterRequest(Sale(device, new[] { Item(100m, 1) }, Cash(150m), Cash(-50m))));
            Assert.Equal("Payment cannot have negative amount", negative.Message);
            // Neither rejected sale reached the driver, which shows that both checks run in the
            // wrapper before forwarding.
            Assert.Empty(driver.Handled);
        }

        [Fact]
        public void BonusBecomesDiscountAndSplitItemsKeepTheirTax()
        {
            var driver = new TestFiscalDriver();
            var device = Create(driver, "");
            var item = Item(100.00m, 3);
            item.ItemType = CheckItemType.Good;
            item.PaymentKind = PaymentKind.PrepaymentFull;
            item.Section = 2;

            // Items total 300 and are paid with 200 in cash plus 100 in bonus; the bonus is turned
            // into a discount on the items and dropped from the payments, leaving one cash
            // payment.
            device.DoFiscalPrinterRequest(Sale(device, new[] { item }, Cash(200m), new FiscalCheckPayment(FiscalPaymentType.Bonus, 100m)));

            var check = driver.LastRequest.Check;
            // 300 − 100 = 200 spread over 3 units is 66.666… each. Two units at 66.67 make 133.34,
            // and the remaining unit takes 200 − 133.34 = 66.66, so the split items sum exactly to
            // the cash paid.
            Assert.Equal(new[] { "2 x 66.67", "1 x 66.66" }, check.CheckItems.Select(i => $"{i.Quantity:0} x {i.ItemPrice}"));
            // Splitting produces new items, and each one must carry over the source item's tax
            // code, type, payment kind, section and undiscounted price.
            Assert.All(check.CheckItems, i =>
            {
                Assert.Equal("Vat20", i.TaxCode);
                Assert.Equal(CheckItemType.Good, i.ItemType);
                Assert.Equal(PaymentKind.PrepaymentFull, i.PaymentKind);
                Assert.Equal(2, i.Section);
                Assert.Equal(100.00m, i.ItemPriceBeforeDiscount);
            });
            Assert.Equal(FiscalPaymentType.Cash, Assert.Single(check.Payments).PaymentType);

            // Half a unit last: the remainder of -0.005 takes a kopeck off its price.
            device.DoFiscalPrinterRequest(Sale(device, new[] { Item(100.00m, 1), Item(100.00m, 0.5m) }, Cash(100m), new FiscalCheckPayment(FiscalPaymentType.Bonus, 50m)));
            // 150 less the 50 bonus leaves 100 for 1.5 units, 66.666… each: the whole unit takes
            // 66.67, leaving 33.33 for the half unit, and 33.33 / 0.5 = 66.66.
            Assert.Equal(new[] { "1 x 66.67", "0.5 x 66.66" }, driver.LastRequest.Check.CheckItems.Select(i => $"{i.Quantity:0.#} x {i.ItemPrice}"));
        }

        [Fact]
        public void CustomerPhoneIsNormalizedWhenItParses()
        {
            var driver = new TestFiscalDriver();
            var device = Create(driver, "");

            var request = Sale(device, new[] { Item(100m, 1) }, Cash(100m));
            request.Check.CustomerPhone = "8 912 345-67-89";
            device.DoFiscalPrinterRequest(request);
            // The leading 8 becomes +7 and the spaces and dashes are dropped.
            Assert.Equal("+79123456789", driver.LastRequest.Check.CustomerPhone);

            request = Sale(device, new[] { Item(100m, 1) }, Cash(100m));
            request.Check.CustomerPhone = "звонить портье";
            device.DoFiscalPrinterRequest(request);
            // Text that does not parse as a phone number is passed through unchanged, neither
            // rejected nor cleared.
            Assert.Equal("звонить портье", driver.LastRequest.Check.CustomerPhone);
        }

        [Fact]
        public void TerminalIdFallsBackToSerialNoThenDeviceId()
        {
            var withSerial = Create(new TestFiscalDriver(), "<FiscalSettings><SerialNo>SN-42</SerialNo></FiscalSettings>");
            // A SerialNo from the settings XML takes precedence over the request's DeviceId.
            Assert.Equal("SN-42", withSerial.DoFiscalPrinterRequest(Sale(withSerial, new[] { Item(1m, 1) }, Cash(1m))).TerminalId);

            var withoutSerial = Create(new TestFiscalDriver(), "");
            // Empty settings give no SerialNo, so TerminalId is the DeviceId 7 set by Sale,
            // rendered as text.
            Assert.Equal("7", withoutSerial.DoFiscalPrinterRequest(Sale(withoutSerial, new[] { Item(1m, 1) }, Cash(1m))).TerminalId);
        }

        [Fact]
        public void RequestAndResponseAreLoggedAsJson()
        {
            var device = Create(new TestFiscalDriver(), "");
            var request = Sale(device, new[] { Item(1m, 1) }, Cash(1m));
            // A fresh GUID makes this call's log files identifiable among any others written to
            // the same folder today.
            request.Check.CheckId = Guid.NewGuid().ToString();

            device.DoFiscalPrinterRequest(request);

            // Logs are written under logs/fiscal/<today as yyyy-MM-dd> beside the entry assembly.
            var logDir = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "logs", "fiscal", DateTime.Today.ToString("yyyy-MM-dd"));
            var logged = Directory.GetFiles(logDir, "*.json").Where(f => File.ReadAllText(f).Contains(request.Check.CheckId)).ToList();
            // The request and the response of one call go to separate files, whose names end in "
            // req.json" and " res.json".
            Assert.Contains(logged, f => f.EndsWith(" req.json"));
            Assert.Contains(logged, f => f.EndsWith(" res.json"));
            // Only the files holding this check's GUID are deleted; logs from other checks are
            // left in place.
            logged.ForEach(File.Delete);
        }

        [Fact]
        public void EachOperationReachesItsHandler()
        {
            var handlers = new Dictionary<FiscalDeviceOperationType, string>
            {
                { FiscalDeviceOperationType.OpenShift, "OpenShift" },
                { FiscalDeviceOperationType.StatusReport, "Report" },
                { FiscalDeviceOperationType.PrintText, "PrintText" },
                { FiscalDeviceOperationType.FiscalSale, "Sale" },
                { FiscalDeviceOperationType.FiscalRefund, "Refund" },
                { FiscalDeviceOperationType.PutCash, "PutCash" },
                { FiscalDeviceOperationType.TakeCash, "TakeCash" },
                { FiscalDeviceOperationType.GetCashboxAmount, "GetCashboxAmount" },
                { FiscalDeviceOperationType.FiscalVoid, "Cancel" },
                { FiscalDeviceOperationType.XReport, "Report" },
                { FiscalDeviceOperationType.ZReport, "Report" }
            };
            // Ties this table to the enum: adding an operation type without an entry here makes
            // the count check fail.
            Assert.Equal(Enum.GetValues(typeof(FiscalDeviceOperationType)).Length, handlers.Count);
            var driver = new TestFiscalDriver();

            foreach (var handler in handlers)
            {
                var request = new FiscalPrinterRequestResponse { OperationType = handler.Key };
                // The driver returns the very request object it was given, filled in place rather
                // than copied.
                Assert.Same(request, driver.DoFiscalPrinterRequest(request));
                // StatusReport, XReport and ZReport all end up in the same Report handler.
                Assert.Equal(handler.Value, driver.Handled.Last());
            }
            // A value with no matching case is rejected with FiscalCommunicationException instead
            // of being ignored.
            Assert.Throws<FiscalCommunicationException>(() => driver.DoFiscalPrinterRequest(new FiscalPrinterRequestResponse { OperationType = (FiscalDeviceOperationType)99 }));
        }

        [Fact]
        public void InitializeReadsXmlOrFallsBackToDefaults()
        {
            var driver = new TestFiscalDriver();
            driver.Initialize("<FiscalSettings><SerialNo>SN-1</SerialNo><CheckCut>false</CheckCut></FiscalSettings>");
            Assert.Equal("SN-1", driver.DeviceSettings.SerialNo);
            Assert.False(driver.DeviceSettings.CheckCut);

            var example = Path.Combine(Path.GetDirectoryName(typeof(TestFiscalDriver).Assembly.Location), "Settings.Example.xml");
            // Removing Settings.Example.xml first shows that Initialize with no XML both falls
            // back to default settings and writes the example file beside the assembly anew.
            File.Delete(example);
            var defaults = new TestFiscalDriver();
            defaults.Initialize(null);
            Assert.Null(defaults.DeviceSettings.SerialNo);
            // CheckCut defaults to true while the XML above set it to false, so the two paths can
            // be told apart.
            Assert.True(defaults.DeviceSettings.CheckCut);
            Assert.Contains("<FiscalSettings", File.ReadAllText(example));
        }

        [Fact]
        public void TaxAndPaymentCodesAreMapped()
        {
            var driver = new TestFiscalDriver();
            // Maps payment id 4 to 2, tax code Vat20 to "3", and Vat10 to the non-numeric "B".
            driver.Initialize("<FiscalSettings><PaymentMapping><PaymentTypeIdMapping From=\"4\" MapTo=\"2\" /></PaymentMapping>" +
                              "<TaxMapping><TaxMapping From=\"Vat20\" MapTo=\"3\" /><TaxMapping From=\"Vat10\" MapTo=\"B\" /></TaxMapping></FiscalSettings>");

            // A mapping for the TaxCode wins over the item's TaxId.
            Assert.Equal("3", driver.Tax(new FiscalCheckItem { TaxCode = "Vat20", TaxId = 9 }));
            // With no TaxCode, the TaxId is used as it is.
            Assert.Equal("5", driver.Tax(new FiscalCheckItem { TaxId = 5 }));
            // An unmapped TaxCode falls back to the TaxId; with neither a mapping nor a TaxId, the
            // call throws.
            Assert.Equal("6", driver.Tax(new FiscalCheckItem { TaxCode = "Vat0", TaxId = 6 }));
            Assert.Throws<FiscalCommunicationException>(() => driver.Tax(new FiscalCheckItem { TaxCode = "Vat0" }));
            // TaxInt parses the mapped value, so "3" gives 3, while the mapped "B" cannot be
            // parsed and throws.
            Assert.Equal(3, driver.TaxInt(new FiscalCheckItem { TaxCode = "Vat20" }));
            Assert.Throws<FiscalCommunicationException>(() => driver.TaxInt(new FiscalCheckItem { TaxCode = "Vat10" }));

            // CreditCard is payment id 4 before mapping, so the 4→2 entry applies here, while a
            // driver without the mapping returns 4 unchanged; Cash has no entry and stays 1.
            Assert.Equal(2, driver.Payment(FiscalPaymentType.CreditCard));
            Assert.Equal(1, driver.Payment(FiscalPaymentType.Cash));
            Assert.Equal(4, new TestFiscalDriver().Payment(FiscalPaymentType.CreditCard));
        }

        [Fact]
        public void CheckAgentMaskJoinsTheItemsAgents()
        {
            var check = new FiscalCheck
            {
                Agent = new AgentInfo { Type = AgentType.Commissioner },
                CheckItems =
                {
                    new FiscalCheckItem { Agent = new AgentInfo { Type = AgentType.PaymentAgent } },
                    new FiscalCheckItem { Agent = new AgentInfo { Type = AgentType.BankPaymentAgent } },
                    new FiscalCheckItem { Agent = new AgentInfo { Type = AgentType.None } },
                    new FiscalCheckItem()
                }
            };

            // The expected 5 is the mask for Commissioner, PaymentAgent and BankPaymentAgent
            // together; the item with AgentType.None and the item with no agent must not change
            // it.
            Assert.Equal(5u, new TestFiscalDriver().Agent(check));
        }

        [Fact]
        public void EmulatorNumbersOnlyAcceptedReceipts()
        {
            var emulator = new FiscalConsoleEmulator();
            emulator.Initialize(EmulatorSettings);

            // The starting receipt number is taken from the first accepted sale, so the test does
            // not depend on where the emulator's counter begins.
            var first = int.Parse(emulator.DoFiscalPrinterRequest(Sale(emulator, new[] { Item(10m, 1) }, Cash(10m))).FiscalCheckNo);
            // −10 + 20 = 10 matches the payment, so the negative price alone causes the rejection.
            var negative = Assert.Throws<FiscalCommunicationException>(() => emulator.DoFiscalPrinterRequest(Sale(emulator, new[] { Item(-10m, 1), Item(20m, 1) }, Cash(10m))));
            Assert.Equal("Стоимость товара не может быть отрицательной", negative.Message);
            // 10.50 × 2 = 21 against 20 paid.
            var mismatch = Assert.Throws<FiscalCommunicationException>(() => emulator.DoFiscalPrinterRequest(Sale(emulator, new[] { Item(10.50m, 2) }, Cash(20m))));
            Assert.Equal("Сумма оплат и позиций чека не совпадает", mismatch.Message);
            // Vat0 has no mapping in EmulatorSettings and the item has no TaxId, so the emulator
            // has no tax code to use.
            Assert.Throws<FiscalCommunicationException>(() => emulator.DoFiscalPrinterRequest(Sale(emulator, new[] { Item(10m, 1, "Vat0") }, Cash(10m))));

            // The three rejected sales in between took no numbers: the next accepted sale is first
            // + 1.
            Assert.Equal((first + 1).ToString(), emulator.DoFiscalPrinterRequest(Sale(emulator, new[] { Item(10m, 1) }, Cash(10m))).FiscalCheckNo);
        }
    }
}
