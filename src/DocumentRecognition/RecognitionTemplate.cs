/*
 * Describes a recognition template: its display name, a code, and the fields it yields, each with
 * a name and a caption. RecognitionUtils turns these into empty mappings. Code and Name identify
 * the mapping, the field Name becomes the mapped template field, and the Caption becomes its
 * description.
 */
using System.Xml.Serialization;




namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
	public class RecognitionTemplate 
	{
	    public RecognitionTemplate()
	    {
	    }

	    public RecognitionTemplate(string name, string code, RecognitionTemplateField[] fields)
	    {
	        this.Name = name;
	        this.Code = code;
	        this.Fields = fields;
	    }

	    public string Name { get; set; }
		public string Code { get; set; }
		public RecognitionTemplateField[] Fields { get; set; }
	}

    public class RecognitionTemplateField
    {
        public RecognitionTemplateField(string name, string caption)
        {
            this.Caption = caption;
            this.Name = name;
        }

        public string Caption { get; set; }
        public string Name { get; set; }
    }
}
