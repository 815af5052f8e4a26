using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Xunit;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    public class HelperTests
    {
        public enum Sample
        {
            [Description("С описанием")]
            Described,
            Plain
        }

        public class DerivedSettings : SerializableSettings
        {
            public string Port { get; set; }
            public int Speed { get; set; }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Header
        {
            public byte Code;
            public short Length;
            public int Number;
        }

        [Fact]
        public void TransliterationTurnsCyrillicIntoLatin()
        {
            Assert.Equal("SHHuka Obekt", Transliteration.PerformTransliteration("Щука Объект"));
            Assert.Equal("YEvgen i Ignat", Transliteration.PerformTransliteration("Євген і Ігнат"));
            Assert.Equal("Komnata #5 - Room", Transliteration.PerformTransliteration("Комната №5 — Room"));
        }

        [Fact]
        public void EnumDescriptionFallsBackToTheName()
        {
            Assert.Equal("С описанием", ReflectionHelper.GetEnumDescription(Sample.Described));
            Assert.Equal("Plain", ReflectionHelper.GetEnumDescription(Sample.Plain));
        }

        [Fact]
        public void SettingsXmlHoldsTheDerivedProperties()
        {
            var xml = XElement.Parse(new DerivedSettings { Port = "COM3", Speed = 9600 }.ToXml());

            Assert.Equal("DerivedSettings", xml.Name.LocalName);
            Assert.Equal("COM3", (string)xml.Element("Port"));
            Assert.Equal(9600, (int)xml.Element("Speed"));
        }

        [Fact]
        public void StructureReadsBackWhatGetBytesWrote()
        {
            var bytes = MarshalHelper.GetBytes(new Header { Code = 0x02, Length = 0x0102, Number = 0x0A0B0C0D });

            Assert.Equal(new byte[] { 0x02, 0x02, 0x01, 0x0D, 0x0C, 0x0B, 0x0A }, bytes);
            var header = MarshalHelper.ByteArrayToStructure<Header>(bytes);
            Assert.Equal(0x0102, header.Length);
            Assert.Equal(0x0A0B0C0D, header.Number);
        }
    }
}
