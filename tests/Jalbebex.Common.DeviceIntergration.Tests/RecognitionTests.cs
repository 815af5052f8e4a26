/*
 * Tests three parts of document recognition: applying a template mapping to an object, generating
 * mapping XML from templates, and the emulator form that publishes typed values. The first test
 * parses MappingXml, maps the fixed fields built by Recognized onto a Booking, and checks each
 * guest property and the list of targets that could not be set. The second builds one template and
 * checks that the generated XML has one entry for each field. The third opens the emulator's form,
 * types into it, clicks its button, and checks both the published event and the results of direct
 * ScanAndRecognize calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Jalbebex.Common.DeviceIntergration.DocumentRecognition;
using Prism.Events;
using Xunit;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    public class RecognitionTests
    {
        /// <summary>
        /// Root object for the "Guest.X" paths. Guest is created up front, so the test does not
        /// depend on the mapping creating it.
        /// </summary>
        public class Booking
        {
            public Person Guest { get; set; } = new Person();
        }

        /// <summary>
        /// Takes "Country" itself, as an object with its own mapping logic does.
        /// </summary>
        public class Person : ICustomPropertyHandler
        {
            public string LastName { get; set; }
            public string FullName { get; set; }
            /// <summary>
            /// Preset so the test can see whether the empty Patronymic field overwrites it: the
            /// value is kept with IgnoreEmptyFields true and replaced with "" when it is false.
            /// </summary>
            public string MiddleName { get; set; } = "Ивановна";
            public string Series { get; set; }
            public string Number { get; set; }
            public string Gender { get; set; }
            public DateTime BirthDate { get; set; }
            public DateTime? IssueDate { get; set; }
            public int Age { get; set; }
            public string Citizenship { get; set; }

            /// <summary>
            /// Claims only the name "Country" and stores it in Citizenship; any other name returns
            /// false. The test expects "Guest.Country" to land in Citizenship even though Person
            /// has no Country property.
            /// </summary>
            public bool SetPropertyValue(string propertyName, string value)
            {
                if (propertyName != "Country")
                    return false;
                Citizenship = value;
                return true;
            }
        }

        /// <summary>
        /// Expected results traced by the test: DocNo "4509 123456" with Substring "0,4" gives
        /// "4509"; Mrz "N-123456&lt;" with "2,-1" gives "123456", starting at index 2 and dropping
        /// the last character; "M" becomes "Мужской" through MapValue. The last three entries
        /// target a missing property, an int that cannot take "Петрова", and an empty path.
        /// </summary>
        private const string MappingXml = @"<RecognitionTemplateMapping TemplateId=""T1"" Name=""Паспорт"">
  <Mappings>
    <PropertyMapping TemplateFields=""LastName"" MapTo=""Guest.LastName"" />
    <PropertyMapping TemplateFields=""LastName, FirstName"" FormatString=""{0} {1}"" MapTo=""Guest.FullName"" />
    <PropertyMapping TemplateFields=""Patronymic"" MapTo=""Guest.MiddleName"" />
    <PropertyMapping TemplateFields=""DocNo"" Substring=""0,4"" MapTo=""Guest.Series"" />
    <PropertyMapping TemplateFields=""Mrz"" Substring=""2,-1"" MapTo=""Guest.Number"" />
    <PropertyMapping TemplateFields=""Sex"" MapTo=""Guest.Gender""><MapValue Source=""M"" Destination=""Мужской"" /></PropertyMapping>
    <PropertyMapping TemplateFields=""Birth"" MapTo=""Guest.BirthDate"" />
    <PropertyMapping TemplateFields=""Issued"" FormatString=""yyyy-MM-dd"" MapTo=""Guest.IssueDate"" />
    <PropertyMapping TemplateFields=""Country"" MapTo=""Guest.Country"" />
    <PropertyMapping TemplateFields=""LastName"" MapTo=""Guest.Unknown"" />
    <PropertyMapping TemplateFields=""LastName"" MapTo=""Guest.Age"" />
    <PropertyMapping TemplateFields=""LastName"" MapTo="""" />
  </Mappings>
</RecognitionTemplateMapping>";

        /// <summary>
        /// Patronymic is deliberately empty so that IgnoreEmptyFields changes the outcome.
        /// </summary>
        private static RecognitionResult Recognized(bool ignoreEmptyFields)
        {
            var fields = new Dictionary<string, string>
            {
                { "LastName", "Петрова" }, { "FirstName", "Анна" }, { "Patronymic", "" }, { "DocNo", "4509 123456" },
                { "Mrz", "N-123456<" }, { "Sex", "M" }, { "Birth", "01.02.1990" }, { "Issued", "2015-06-30" }, { "Country", "RUS" }
            };
            return new RecognitionResult(fields.Select(f => new RecognizedField { Name = f.Key, Value = f.Value }).ToList())
            {
                IgnoreEmptyFields = ignoreEmptyFields
            };
        }

        [Fact]
        public void MappingFillsTheObjectAndReportsWhatItCannotSet()
        {
            var mapping = RecognitionTemplateMapping.FromXml(MappingXml);
            var booking = new Booking();

            var errors = mapping.MapRecognitionResult(Recognized(true), booking);

            var guest = booking.Guest;
            Assert.Equal("Петрова", guest.LastName);
            Assert.Equal("Петрова Анна", guest.FullName);
            Assert.Equal("Ивановна", guest.MiddleName);
            Assert.Equal("4509", guest.Series);
            Assert.Equal("123456", guest.Number);
            Assert.Equal("Мужской", guest.Gender);
            // "01.02.1990" is expected to read day first, giving 1 February.
            Assert.Equal(new DateTime(1990, 2, 1), guest.BirthDate);
            Assert.Equal(new DateTime(2015, 6, 30), guest.IssueDate);
            Assert.Equal("RUS", guest.Citizenship);
            // Only Unknown and Age are reported, in mapping order; the entry with an empty MapTo
            // adds no error.
            Assert.Equal(2, errors.Count);
            Assert.Contains("Guest.Unknown", errors[0]);
            Assert.Contains("Guest.Age", errors[1]);

            var overwritten = new Booking();
            // A fresh Booking, so the overwritten MiddleName is not confused with the first run.
            mapping.MapRecognitionResult(Recognized(false), overwritten);
            Assert.Equal("", overwritten.Guest.MiddleName);

            Assert.Throws<ArgumentNullException>(() => mapping.MapRecognitionResult(Recognized(false), null));
        }

        [Fact]
        public void MappingXmlListsEveryTemplateField()
        {
            var templates = new[]
            {
                new RecognitionTemplate("Паспорт", "T1", new[] { new RecognitionTemplateField("LastName", "Фамилия"), new RecognitionTemplateField("DocNo", "Номер") })
            };

            var xml = XDocument.Parse(RecognitionUtils.GetMappingXml(templates));

            var mapping = xml.Descendants("RecognitionTemplateMapping").Single();
            Assert.Equal("T1", (string)mapping.Attribute("TemplateId"));
            // Expects one PropertyMapping for each template field, in template order, with the
            // field's second constructor argument as Description.
            Assert.Equal(new[] { "LastName:Фамилия", "DocNo:Номер" },
                mapping.Descendants("PropertyMapping").Select(m => (string)m.Attribute("TemplateFields") + ":" + (string)m.Attribute("Description")));
        }

        [Fact]
        public void EmulatorFormPublishesWhatIsTyped()
        {
            var aggregator = new EventAggregator();
            var published = new List<RecognitionResult>();
            aggregator.GetEvent<DocumentRecognizedEvent>().Subscribe(published.Add);
            var emulator = new DocumentRecognitionEmulator(aggregator);

            // Initialize(null) is expected to open a RecognizerForm, which is then found through
            // Application.OpenForms.
            emulator.Initialize(null);
            var form = Application.OpenForms.OfType<RecognizerForm>().Single();
            try
            {
                form.Controls["tbLastName"].Text = "Петрова";
                form.Controls["tbFirstName"].Text = "Анна";
                form.Controls["tbDocNo"].Text = "4509 123456";
                form.checkBox1.Checked = true;
                ((Button)form.Controls["button1"]).PerformClick();

                // The click must publish exactly one DocumentRecognizedEvent.
                var fields = Assert.Single(published).Fields.ToDictionary(f => f.Name, f => f.Value);
                Assert.Equal("Петрова", fields["LastName"]);
                Assert.Equal("Анна", fields["FirstName"]);
                Assert.Equal("4509 123456", fields["DocumentNumber"]);
                // ScanAndRecognize lists FirstName before LastName, unlike the order in which the
                // boxes were filled.
                Assert.Equal(new[] { "FirstName:Анна", "LastName:Петрова", "DocumentNumber:4509 123456" },
                    emulator.ScanAndRecognize("T1").Fields.Select(f => f.Name + ":" + f.Value));

                form.checkBox1.Checked = false;
                Assert.DoesNotContain(emulator.ScanAndRecognize("T1").Fields, f => f.Name == "DocumentNumber");
                Assert.Equal("Scanner Emulator", emulator.GetScannersList().Single().Value);
                Assert.Equal("T1", emulator.GetSupportedTemplates().Single().Code);
            }
            finally
            {
                // Closes the form even when an assertion fails, so it does not stay open for later
                // tests.
                form.Close();
            }
        }
    }
}
