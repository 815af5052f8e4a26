using System.Xml.Serialization;
using System.Collections.Generic;

using System.ComponentModel;

using System;

namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    [Serializable]
	public class PropertyMapping
	{
	    public PropertyMapping()
	    {
	    }

	    /// <summary>
	    /// Sets TemplateFields only; MapTo stays null until set.
	    /// </summary>
	    public PropertyMapping(string templateFields)
	    {
	        this.TemplateFields = templateFields;
	    }

        ///<summary>
        ///Имя поля или список полей распознавания через , для передачи в свойство
        ///</summary>
        [XmlAttribute("TemplateFields")]
		public string TemplateFields { get; set; }

        ///<summary>
        ///Описание шаблонного поля (например: 'Фамилия')
        ///</summary>
        [XmlAttribute("Description")]
		public string Description { get; set; }

		///<summary>
		///Путь к свойству заполняемого объекта
		///</summary>
		[XmlAttribute("MapTo")]
		public string MapTo { get; set; }

		private List<ValueMapping> _valueMapping;

		///<summary>
		///Перекодировка значений
		///</summary>
		///<seealso cref="ValueMapping"/>
		[XmlElement("MapValue")]
		public List<ValueMapping> ValueMapping
		{
			// Never returns null, so a missing MapValue element in XML gives an empty list.
			get { return _valueMapping ?? (_valueMapping = new List<ValueMapping>()); }
			set { _valueMapping = value; }
		}

		///<summary>
		///Формат строки для задания нескольких свойств. Например: "{0} {1}".
		///</summary>
		///<seealso cref="TemplateFields"/>
		[XmlAttribute("FormatString")]
		public string FormatString { get; set; }

        ///<summary>
        ///Вычленение подстроки полученного результата распознавания. Задается через ',' номер первого символа и количество заменяемых символов. Если количество отрицательное, то с удалением после конца строки.
		///Пример: "0,15" - установит свойство первыми 15 символами полученной строки; "15,-4" - с 15(считая с нуля) до исключения последних 4 символов; "15" - с 15-го до конца результата.
        ///</summary>
        [XmlAttribute("Substring")]
		public string Substring { get; set; }

        ///<summary>
        ///Свойство для переадресации обработки маппинга на объект получения
        ///</summary>
		[XmlAttribute("MappingMethod")]
		public string CustomAssignmentMethod { get; set; }

	}

    /// <summary>
    /// Replaces a mapped string equal to Source with Destination; the comparison is exact and
    /// case-sensitive.
    /// </summary>
    [Serializable]
	public class ValueMapping
	{
		[XmlAttribute]
		public string Source { get; set; }
		[XmlAttribute]
		public string Destination { get; set; }
	}
}
