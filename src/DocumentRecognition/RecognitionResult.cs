/*
 * Holds the outcome of a document recognition: named field values, images or image paths, and
 * flags that tell consumers whether empty fields should be skipped and whether a subscriber has
 * already handled the result. Values are looked up by field name, and ToString lists every field
 * on its own line.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;

using System.Text;
using System.IO;

using System;
using System.Linq;


namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    [DataContract]
    public class RecognitionResult
	{
		[XmlIgnore]
		public Stream[] Images { get; set; }

	    [DataMember]
        public string[] ImagesPaths { get; set; }

	    [DataMember]
	    public List<RecognizedField> Fields { get; set; }

        [DataMember]
        public bool IgnoreEmptyFields { get; set; }

        /// <summary>
        /// Result has been handled by any subscriber
        /// </summary>
        [DataMember]
        public bool Handled { get; set; }

        /// <summary>
        /// Reference to device that recognized the document
        /// </summary>
        public object LastHandler { get; set; }

	    public RecognitionResult()
	    {
	    }

	    public RecognitionResult(List<RecognizedField> fields)
	    {
	        this.Fields = fields;
	    }

	    /// <summary>
	    /// Splits the name list on commas and spaces and drops empty entries, then returns one
	    /// value per name in the same order. For example, "LastName, FirstName" gives two entries:
	    /// the LastName value first, then the FirstName value. A name with no matching field gives
	    /// null in its slot.
	    /// </summary>
	    public string[] GetFieldValues(string fields)
	    {
            var propList = fields.Split(new[] {',', ' '}, StringSplitOptions.RemoveEmptyEntries);
            var idx = 0;

            var values = new string[propList.Length];

            foreach (var property in propList)
            {
                // Takes the first field with an exactly matching name, so a duplicate field name
                // returns only its earliest value.
                values[idx++] = (from a in this.Fields where a.Name == property select a.Value).FirstOrDefault();
            }

            return values;
	    }

        public override string ToString()
        {
            // With no field list at all, the text says the document was not recognized.
            if (Fields == null)
            {
                return "Документ не разспознан";
            }

            var sb = new StringBuilder();
            foreach (var field in Fields)
            {
                sb.AppendLine(field.ToString());
            }
            return sb.ToString();
        }
    }

    public class RecognizedField
    {
        public int Quality { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return $"Quality: {Quality}, Name={Name}, Caption={Caption}, Value={Value}";
        }
    }
}
