/*
 * Builds a mapping skeleton from the supported templates. Each template becomes one mapping, and
 * each template field becomes one PropertyMapping whose target is left blank for configuration to
 * fill in. GetMappingXml serializes that array with XmlSerializer, so the root element is the
 * serializer's default name for an array of RecognitionTemplateMapping.
 */
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    public static class RecognitionUtils
    {
        public static RecognitionTemplateMapping[] GetEmptyMappings(RecognitionTemplate[] templates)
        {
            return (from a in templates
                select new RecognitionTemplateMapping(a.Code, a.Name)
                {
                    // MapTo is set to an empty string rather than left null, because XmlSerializer
                    // omits null attributes and the blank target would then be missing from the
                    // XML.
                    Mappings = (from f in a.Fields
                        select new PropertyMapping(f.Name) {Description = f.Caption, MapTo = string.Empty})
                        .ToList()
                }).ToArray();
        }

        public static string GetMappingXml(RecognitionTemplate[] templates)
        {
            var emptyMappings = GetEmptyMappings(templates);
            var xmlSerializer = new XmlSerializer(emptyMappings.GetType());
            using (var sw = new StringWriter())
            {
                xmlSerializer.Serialize(sw, emptyMappings);
                return sw.GetStringBuilder().ToString();
            }
        }
    }
}
