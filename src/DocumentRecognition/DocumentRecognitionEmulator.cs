/*
 * Emulates a document scanner with a small WinForms window in which the user types a last name, a
 * first name and a document number. Initialize creates and shows the window, and every later call
 * reads it, so Initialize must run before ScanAndRecognize. Pressing the window's button calls
 * OnScanned, which publishes the result as a DocumentRecognizedEvent. ScanAndRecognize instead
 * returns the same kind of result straight away. Both paths build the result through GetResult
 * from whatever the text boxes and check boxes hold at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Prism.Events;

namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    public class DocumentRecognitionEmulator : IRecognitionDevice, IJalbebexDevice
    {
        private RecognizerForm _form;
        private readonly IEventAggregator eventAggregator;

        public DocumentRecognitionEmulator(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public int GetCurrentScanner()
        {
            return 0;
        }

        public string GetCurrentScannerSettingsXml()
        {
            return string.Empty;
        }

        public List<KeyValuePair<int, string>> GetScannersList()
        {
            // Offers a single scanner with id 0, the same id GetCurrentScanner reports.
            return new List<KeyValuePair<int, string>>(){new KeyValuePair<int, string>(0, "Scanner Emulator")};
        }

        public RecognitionTemplate[] GetSupportedTemplates()
        {
            return new[]
            {
                new RecognitionTemplate("Template 1", "T1", new [] { new RecognitionTemplateField("DocumentNumber", "Document number")} ),
            };
        }

        public void Initialize(string configuration)
        {
            _form = new RecognizerForm(this);
            _form.Show();
        }

        public RecognitionResult Recognize(string imagePath, string templateName)
        {
            return null;
        }

        public RecognitionResult ScanAndRecognize(string templateId)
        {
            return GetResult(_form);
        }

        public void SetScanner(int scannerId, string settingsXml)
        {
        }

        public void OnScanned(RecognizerForm form)
        {
            // With a null aggregator passed to the constructor, the result is still built but
            // nothing is published.
            eventAggregator?.GetEvent<DocumentRecognizedEvent>().Publish(GetResult(form));
        }

        private RecognitionResult GetResult(RecognizerForm form)
        {
            // FirstName and LastName are always added, even when their boxes are empty. The
            // ignore-empty check box is passed on as IgnoreEmptyFields so that consumers decide
            // what to do with blank values.
            var result = new RecognitionResult(new List<RecognizedField>()
            {
                new RecognizedField(){Name = "FirstName", Value = form.tbFirstName.Text},
                new RecognizedField(){Name = "LastName", Value = form.tbLastName.Text},
            })
            {
                IgnoreEmptyFields = form.cbIgnoreEmpty.Checked,
                Images = new[] { new MemoryStream()}
            };

            // The document number is added only when the second check box is ticked, so a result
            // holds two fields or three.
            if (form.checkBox1.Checked)
            {
                result.Fields.Add(new RecognizedField() { Name = "DocumentNumber", Value = form.tbDocNo.Text });
            }

            return result;
        }


    }

    public class DocumentRecognizedEvent : PubSubEvent<RecognitionResult>
    {
    }

    public class RecognizerForm : Form
    {
        private readonly DocumentRecognitionEmulator emulator;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Button button1;
        private Label label3;
        private Label label4;
        internal TextBox tbDocNo;
        internal TextBox tbFirstName;
        internal TextBox tbLastName;
        public CheckBox cbIgnoreEmpty;
        public CheckBox checkBox1;

        public RecognizerForm(DocumentRecognitionEmulator emulator)
        {
            InitializeComponent();
            this.emulator = emulator;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The form passes itself back so the emulator can read its current control values.
            emulator.OnScanned(this);
        }

        private void cbIgnoreEmpty_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbDocNo = new TextBox();
            this.button1 = new Button();
            this.tbFirstName = new TextBox();
            this.label3 = new Label();
            this.tbLastName = new TextBox();
            this.label4 = new Label();
            this.cbIgnoreEmpty = new CheckBox();
            this.checkBox1 = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 67);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Номер документа";
            // 
            // tbDocNo
            // 
            this.tbDocNo.Location = new Point(119, 64);
            this.tbDocNo.Name = "tbDocNo";
            this.tbDocNo.Size = new Size(262, 20);
            this.tbDocNo.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(266, 90);
            this.button1.Name = "button1";
            this.button1.Size = new Size(115, 32);
            this.button1.TabIndex = 2;
            this.button1.Text = "Распознать";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // tbFirstName
            // 
            this.tbFirstName.Location = new Point(119, 38);
            this.tbFirstName.Name = "tbFirstName";
            this.tbFirstName.Size = new Size(262, 20);
            this.tbFirstName.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 41);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Имя";
            // 
            // tbLastName
            // 
            this.tbLastName.Location = new Point(119, 12);
            this.tbLastName.Name = "tbLastName";
            this.tbLastName.Size = new Size(262, 20);
            this.tbLastName.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 15);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Фамилия";
            // 
            // cbIgnoreEmpty
            // 
            this.cbIgnoreEmpty.AutoSize = true;
            this.cbIgnoreEmpty.Location = new Point(13, 102);
            this.cbIgnoreEmpty.Name = "cbIgnoreEmpty";
            this.cbIgnoreEmpty.Size = new Size(162, 17);
            this.cbIgnoreEmpty.TabIndex = 9;
            this.cbIgnoreEmpty.Text = "игнорировать пустые поля";
            this.cbIgnoreEmpty.UseVisualStyleBackColor = true;
            this.cbIgnoreEmpty.CheckedChanged += new EventHandler(this.cbIgnoreEmpty_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(12, 125);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(177, 17);
            this.checkBox1.TabIndex = 10;
            this.checkBox1.Text = "передавать номер документа";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // RecognizerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(407, 177);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.cbIgnoreEmpty);
            this.Controls.Add(this.tbLastName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbFirstName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbDocNo);
            this.Controls.Add(this.label1);
            this.Name = "RecognizerForm";
            this.Text = "Распознавание документа (эмулятор)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
