using System;
using Newtonsoft.Json;

namespace Jalbebex.Common.DeviceIntergration
{
    /// <summary>
    /// Виды операций фискального устройства (т.е. устройства которое может работать с операциями на кассе,
    /// производить операции по ККМ и т.п.)
    /// </summary>
    [Serializable]
    public enum FiscalDeviceOperationType
    {
        /// <summary>
        /// Each XmlEnum name equals the member's number, so XML carries "52" for FiscalSale. No
        /// members sit between 2 and 51. A new member needs both numbers kept in step.
        /// </summary>
        [System.Xml.Serialization.XmlEnum("1")] OpenShift = 1, // Открытие смены
		[System.Xml.Serialization.XmlEnum("2")] StatusReport = 2 , // Отчет о состоянии расчетов
        [System.Xml.Serialization.XmlEnum("51")] PrintText = 51, // Печать нефискализованного текста
        [System.Xml.Serialization.XmlEnum("52")] FiscalSale = 52, // Фискальная продажа
        [System.Xml.Serialization.XmlEnum("53")] FiscalRefund = 53, // Фискальный возврат
        [System.Xml.Serialization.XmlEnum("54")] PutCash = 54, // Внесение в кассу
        [System.Xml.Serialization.XmlEnum("55")] TakeCash = 55, // Выплата из кассы
        [System.Xml.Serialization.XmlEnum("56")] GetCashboxAmount = 56, // Запрос количества денег в наличности
        [System.Xml.Serialization.XmlEnum("57")] FiscalVoid = 57, // Фискальная отмена фискального документа
        [System.Xml.Serialization.XmlEnum("58")] XReport = 58, // Снять показания, без гашения
        [System.Xml.Serialization.XmlEnum("59")] ZReport = 59 // Снять показания с гашением
    }
}

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    /// <summary>
    /// Интерфейс устройств для работы с фискальными операциями. Только технологический уровень - коммуникация, специфичные команды
    /// и т.п. Никакой бизнес логики касающейся конкретных устройств.
    /// </summary>
    public interface IFiscalDeviceInterface
    {
        /// <summary>
        /// Метод вызывается для инициализации устройства. 
        /// </summary>
        void Initialize(string configuration);

        /// <summary>
        /// Получить состояние устройства
        /// </summary>
        FiscalDeviceStatus GetStatus(int deviceId);

        /// <summary>
        /// Each device supplies its own IFiscalPrinterRequest implementation through this method.
        /// The filled request is then passed to DoFiscalPrinterRequest.
        /// </summary>
        IFiscalPrinterRequest CreateFiscalPrinterRequest();

        IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request);
    }
}
