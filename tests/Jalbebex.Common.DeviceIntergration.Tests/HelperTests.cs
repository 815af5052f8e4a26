/*
 * Checks the library's small helpers in isolation: Cyrillic transliteration, enum descriptions,
 * XML serialization of settings subclasses, byte-level struct marshalling, exact UTC parsing of
 * device time and fiscal error messages. The nested types are fixtures. There is an enum with and
 * without a Description attribute and two settings subclasses. There are also two structs whose
 * layouts make the marshalled byte positions predictable.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Jalbebex.Common.DeviceIntergration.Fiscals;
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

        public class ScannerSettings : DocumentRecognition.BaseSettings
        {
            public string Template { get; set; }
        }

        /// <summary>
        /// Pack = 1 removes padding, so the struct marshals to 1 + 2 + 4 = 7 bytes with its fields
        /// back to back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Header
        {
            public byte Code;
            public short Length;
            public int Number;
        }

        /// <summary>
        /// Default packing puts Id at offset 8, after the 4-byte Code and 4 bytes of padding, and
        /// Name marshals as a pointer, so the byte array holds no string characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Named
        {
            public int Code;
            public long Id;
            public string Name;
        }

        [Fact]
        public void TransliterationTurnsCyrillicIntoLatin()
        {
            // A multi-letter output at the start of a capitalized word is upper-cased as a whole
            // (Щ → SHH), and the hard sign produces nothing.
            Assert.Equal("SHHuka Obekt", Transliteration.PerformTransliteration("Щука Объект"));
            Assert.Equal("YEvgen i Ignat", Transliteration.PerformTransliteration("Євген і Ігнат"));
            // Symbols are mapped too: № becomes # and the em dash becomes a plain hyphen, while
            // Latin text passes through unchanged.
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

            var scanner = XElement.Parse(new ScannerSettings { Template = "T1", IgnoreEmptyFields = true }.ToXml());
            Assert.Equal("ScannerSettings", scanner.Name.LocalName);
            Assert.Equal("T1", (string)scanner.Element("Template"));
            Assert.True((bool)scanner.Element("IgnoreEmptyFields"));
        }

        [Fact]
        public void StructureReadsBackWhatGetBytesWrote()
        {
            var bytes = MarshalHelper.GetBytes(new Header { Code = 0x02, Length = 0x0102, Number = 0x0A0B0C0D });

            // Bytes are little-endian with no padding: 02, then 0x0102 as 02 01, then 0x0A0B0C0D
            // as 0D 0C 0B 0A.
            Assert.Equal(new byte[] { 0x02, 0x02, 0x01, 0x0D, 0x0C, 0x0B, 0x0A }, bytes);
            var header = MarshalHelper.ByteArrayToStructure<Header>(bytes);
            Assert.Equal(0x0102, header.Length);
            Assert.Equal(0x0A0B0C0D, header.Number);
        }
    
        [Fact]
        public void GetBytesOfAStructWithAStringSurvivesUsedMemory()
        {
            // The loop repeats because no single attempt is guaranteed to receive the freed block
            // again.
            for (var i = 0; i < 20; i++)
            {
                // Leave other bytes in the heap block that GetBytes is about to be handed.
                var size = Marshal.SizeOf(typeof(Named));
                var used = Marshal.AllocHGlobal(size);
                // The nonzero fill means that any bytes GetBytes leaves unwritten would show up as
                // 0x5A rather than as zero.
                Marshal.Copy(Enumerable.Repeat((byte)0x5A, size).ToArray(), 0, used, size);
                Marshal.FreeHGlobal(used);

                var bytes = MarshalHelper.GetBytes(new Named { Code = 7, Id = 101, Name = "Номер 101" });

                Assert.Equal(size, bytes.Length);
                // Id is read back at offset 8, after Code and its padding.
                Assert.Equal(101, BitConverter.ToInt64(bytes, 8));
            }
        }

        [Fact]
        public void DeviceTimeIsReadAsUtc()
        {
            var parsed = DateTimeHelper.ParseUtcExact("yyyyMMddHHmmss", "20261214120000");

            Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 0), parsed);
            Assert.Equal(DateTimeKind.Utc, parsed.Value.Kind);
            // Blank or differently formatted input returns null instead of throwing.
            Assert.Null(DateTimeHelper.ParseUtcExact("yyyyMMddHHmmss", " "));
            Assert.Null(DateTimeHelper.ParseUtcExact("yyyyMMddHHmmss", "14.12.2026 12:00"));
        }

        [Fact]
        public void FiscalErrorMessageComesFromTheDescription()
        {
            Assert.Equal("В принтере закончилась бумага", new FiscalCommunicationException(FiscalPrinterErrorType.NoPaper).Message);
            Assert.Equal("Неизвестная ошибка", new FiscalCommunicationException(FiscalPrinterErrorType.GenericError).Message);
            // ErrorCode is the numeric value of the enum member, and Message is that member's
            // description.
            Assert.Equal((int)FiscalPrinterErrorType.NoPaper, new FiscalCommunicationException(FiscalPrinterErrorType.NoPaper).ErrorCode);
        }
    }
}
