using Newtonsoft.Json;
using PhoneNumbers;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    /// <summary>
    /// Данные о пользовательском устройстве, осуществившем запрос
    /// </summary>
    public class DeviceInfo
    {
        public DeviceInfo()
        {
        }
        /// <summary>
        /// Номер устройства на бекэенде
        /// </summary>
        public int DeviceLocalNumber { get; set; }
        /// <summary>
        /// Техническое имя машины
        /// </summary>
        public string MachineName { get; set; }
        /// <summary>
        /// Наименование (роль) устройства
        /// </summary>
        public string DeviceName { get; set; }
    }
    /// <summary>
    /// Параметры фискализации
    /// </summary>
    public class FiscalCheck
    {
        public FiscalCheck()
        {
        }
        /// <summary>
        /// Дополнительные данные по контрагенту
        /// </summary>
        public ContragentInfo Contragent { get; set; } = new ContragentInfo();
        /// <summary>
        /// Информация о покупателе (получателе)
        /// </summary>
        public RecipientInfo Recipient { get; set; } = new RecipientInfo();

        private List<FiscalCheckItem> _checkItems;
        private List<FiscalCheckPayment> _payments;

        public string CheckId { get; set; }

        public string OrderNo { get; set; }

        public bool DontPrint { get; set; }
        
        /// <summary>
        /// Email покупателя
        /// </summary>
        public string CustomerEmail { get; set; }
        /// <summary>
        /// Телефон покупателя
        /// </summary>
        public string CustomerPhone { get; set; }
        /// <summary>
        /// Информация о агенте.
        /// </summary>
        public AgentInfo Agent { get; set; }
        /// <summary>
        /// Gets\sets positions in check
        /// </summary>
        public List<FiscalCheckItem> CheckItems
        {
            // The list is created on first read, so CheckItems is never null to readers even when
            // it was set to null.
            get { return _checkItems ?? (_checkItems = new List<FiscalCheckItem>()); }
            set { _checkItems = value; }
        }

        /// <summary>
        /// Gets\sets payments for check
        /// </summary>
        public List<FiscalCheckPayment> Payments
        {
            // Same rule as CheckItems: a null Payments list reads back as an empty list.
            get { return _payments ?? (_payments = new List<FiscalCheckPayment>()); }
            set { _payments = value; }
        }
    }
    /// <summary>
    /// Позиция товара
    /// </summary>
    public class FiscalCheckItem
    {
        /// <summary>
        /// The defaults are empty ID and name, zero prices, quantity 1, section 1 and TaxId 0,
        /// which means tax mapping goes by TaxCode alone.
        /// </summary>
        public FiscalCheckItem() : this(string.Empty, string.Empty, decimal.Zero,decimal.Zero)
        {
        }

        public FiscalCheckItem(string itemID, string itemName, decimal price, decimal priceBeforeDiscount)
        {
            ItemId = itemID;
            ItemName = itemName;
            ItemPrice = price;
            ItemPriceBeforeDiscount = priceBeforeDiscount;
            Quantity = decimal.One;
            Section = 1;
            TaxId = 0;
        }

        public string ItemId { get; set; }
        /// <summary>
        /// Название позиции (наименование товара)
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// Тип позиции (услуга/товар)
        /// </summary>
        public CheckItemType ItemType { get; set; } = CheckItemType.Service;
        /// <summary>
        /// ID налога на беззнаковом 32-битом интеджере (DWORD)
        /// </summary>
        [Obsolete("Use TaxCode instead")]
        public int TaxId { get; set; }
        /// <summary>
        /// Код налога.
        /// Может быть одним из следующих вариантов:
        /// "NoVat20", '20', "NoVat18" | '18', "NoVat10" | '10', "Vat20", "Vat18", "Vat10", "Vat0", "NoVat"
        /// </summary>
        public string TaxCode { get; set; }
        /// <summary>
        /// Номер связанной позиции (для печати чеков возврата прихода/расхода - это позиция оплаты по чеку)
        /// </summary>
        public string TaxForItemId { get; set; }
        /// <summary>
        /// Кол-во
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// Код валюты по ISO4217
        /// </summary>
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Цена позиции (в валюте оплаты чека)
        /// </summary>
        public decimal ItemPrice { get; set; }
        /// <summary>
        /// Цена в стандартной валюте
        /// </summary>
        public decimal ItemCurrencyPrice { get; set; }
        /// <summary>
        /// Цена за единицу товара (без учета скидки)
        /// </summary>
        public decimal ItemPriceBeforeDiscount { get; set; }
        /// <summary>
        /// Цена за единицу товара (без учета скидки) в стандартной валюте
        /// </summary>
        public decimal ItemCurrencyPriceBeforeDiscount { get; set; }
        /// <summary>
        /// Признак способа расчета. Используется при печати на онлайн-кассах нового образца.
        /// </summary>
        public PaymentKind PaymentKind { get; set; } = PaymentKind.FullPayment;
        public int Section { get; set; }
        /// <summary>
        /// Информация о агенте.
        /// </summary>
        public AgentInfo Agent { get; set; }
        /// <summary>
        /// Маркировка
        /// </summary>
        public MarkingInfo MarkingData { get; set; }
    }

    /// <summary>
    /// Платеж для чека
    /// </summary>
    public class FiscalCheckPayment
    {
        /// <summary>
        /// Дата платежа.
        /// Используется для печати чеков np-550, если не указано, используется текущее время
        /// </summary>
        public DateTime? Date { get; set; }
        /// <summary>
        /// Наименование платежа.
        /// Используется для печати чеков np-550, если не указано, используется первое свободное.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Код валюты по ISO4217
        /// </summary>
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Тип платежа (см. FiscalPaymentType),
        /// наличными, безналичными, с использованием кредита или аванса
        /// </summary>
        public FiscalPaymentType PaymentType { get; set; }
        /// <summary>
        /// Сумма платежа (в валюте оплаты чека)
        /// </summary>
        public decimal PaymentAmount { get; set; }
        /// <summary>
        /// Код налога.
        /// Может быть одним из следующих вариантов:
        /// "NoVat20", '20', "NoVat18" | '18', "NoVat10" | '10', "Vat20", "Vat18", "Vat10", "Vat0", "NoVat"
        /// </summary>
        public string TaxCode { get; set; }
        /// <summary>
        /// Сумма включенных налогов
        /// </summary>
        public decimal IncludedTaxAmount { get; set; }
        /// <summary>
        /// Сумма платежа в Базовой валюте
        /// </summary>
        public decimal PaymentCurrencyAmount { get; set; }
        /// <summary>
        /// Сумма включенных налогов в Базовой валюте
        /// </summary>
        public decimal IncludedTaxCurrencyAmount { get; set; }

        /// <summary>
        /// The default payment is cash with a zero amount.
        /// </summary>
        public FiscalCheckPayment()
            : this(FiscalPaymentType.Cash, decimal.Zero)
        {
        }

        public FiscalCheckPayment(FiscalPaymentType paymentType, decimal paymentAmount)
        {
            PaymentType = paymentType;
            PaymentAmount = paymentAmount;
        }

        public override string ToString()
        {
            // ToString returns indented JSON of the whole payment.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }

    /// <summary>
    /// Данные маркировки
    /// </summary>
    public class MarkingInfo
    {
        /// <summary>
        /// Глобальный идентификатор товара. Часть кода Data Matrix
        /// </summary>
        public string Gtin { get; set; }
        /// <summary>
        /// Серийный номер упаковки. Часть кода Data Matrix
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Код группы товара. Подробнее внизу страницы https://www.garant.ru/hotlaw/federal/1314671
        /// </summary>
        public string MarkingCategory { get; set; }
    }

    /// <summary>
    /// Данные агента (не передаются в ОФД, но печатаются в чеке)
    /// </summary>
    public class AgentInfo
    {
        /// <summary>
        /// Тип агента
        /// </summary>
        public AgentType Type { get; set; }
        /// <summary>
        /// Наименование оператора перевода
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Телефон оператора перевода
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// ИНН оператора перевода
        /// </summary>
        public string Inn { get; set; }
        /// <summary>
        /// Адрес перевода
        /// </summary>
        public string Address { get; set; }

        public override string ToString()
        {
            return $"Type: {Type}; Name: {Name}; Phone: {Phone}; Inn: {Inn}; Address: {Address}";
        }
    }
}
