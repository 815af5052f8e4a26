using System.Xml.Serialization;

using System.IO;



namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
	public class BaseSettings
	{
		/// <summary>
		/// Serializes using the runtime type, so the properties of derived settings classes are
		/// included.
		/// </summary>
		public string ToXml()
		{
			var xmlSerializer = new XmlSerializer(this.GetType());
			using (var sw = new StringWriter())
			{
				xmlSerializer.Serialize(sw, this);
				return sw.GetStringBuilder().ToString();
			}
		}

		///<summary>
		///Игнорирование пустых полей при распознавании
		///</summary>
        public bool IgnoreEmptyFields { get; set; }

        ///<summary>
		///Добавлять отсканированные изображения к результату распознавания
		///</summary>
        public bool AttachScannedImages { get; set; } = true;
	}
}
