/*
 * Base for settings classes that can render themselves as XML through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Jalbebex.Common.DeviceIntergration
{
    [Serializable]
    public class SerializableSettings
    {
        public string ToXml()
        {
            // GetType() gives the runtime type, so a derived class's public properties are
            // serialized, not just this base's.
            var serializer = new XmlSerializer(GetType());

            // Writing to a StringWriter makes the XML declaration name UTF-16 encoding.
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.GetStringBuilder().ToString();
            }
        }
    }
}
