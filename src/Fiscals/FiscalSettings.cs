using System;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    /// <summary>
    /// Maps a tax code from the application to the code the device accepts; both are XML
    /// attributes.
    /// </summary>
    [Serializable]
    public class TaxMapping
    {
        [XmlAttribute]
        public string From { get; set; }
        [XmlAttribute]
        public string MapTo { get; set; }

        public TaxMapping(string from, string mapTo)
        {
            this.From = from;
            this.MapTo = mapTo;
        }

        public TaxMapping() { }
    }

    /// <summary>
    /// Maps one payment type id to another, both written as XML attributes.
    /// </summary>
    [Serializable]
    public class PaymentTypeIdMapping
    {
        [XmlAttribute]
        public int From { get; set; }
        [XmlAttribute]
        public int MapTo { get; set; }

        public PaymentTypeIdMapping(int from, int mapTo)
        {
            this.From = from;
            this.MapTo = mapTo;
        }

        public PaymentTypeIdMapping() { }
    }

    /// <summary>
    /// Base settings for fiscal devices, read from XML by a device in its Initialize.
    /// </summary>
    public class FiscalSettings
    {
        public FiscalSettings()
        {
        }

        ///<summary>
        ///Отмена скидок
        ///</summary>
        public bool DisableDiscounts { get; set; }

        public PaymentTypeIdMapping[] PaymentMapping { get; set; }

        ///<summary>
        ///Перекодировки типов налога
        ///</summary>		
        public TaxMapping[] TaxMapping { get; set; }

        ///<summary>
        ///Поддержка агентской схемы
        ///</summary>
        public bool AgentSupport { get; set; }

        public string SerialNo { get; set; }

        public string OverridenClerkName { get; set; }

        ///<summary>
		///Устанавливает, что номер чека – это ФД
		///</summary>
        public bool UseFDAsCheqNo { get; set; } = true; // = false - получать номер только чека

        ///<summary>
        ///Выполнять полную отрезку чеков
        ///</summary>
        public bool CheckCut { get; set; } = true;
    }
}
