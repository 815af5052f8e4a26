/*
 * Displays a key card's room, guest and validity period in a modal WinForms dialog whose text
 * boxes are all read-only. The static Show builds the form, fills each box from a KeyCardInfo and
 * formats both times as dd.MM.yyyy HH:mm. It then blocks in ShowDialog until the OK button, which
 * is also the accept button, closes the dialog, and the using block disposes the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Shows the card that the key-card emulator would encode.
    /// </summary>
    public class KeyCardEntryForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button button1;
        /// <summary>
        /// The Name given to each box in InitializeComponent is the key that tests use to find it
        /// in Controls, so renaming a box breaks those lookups.
        /// </summary>
        internal TextBox tbRoomNo;
        internal TextBox tbGuestName;
        internal TextBox tbValidFrom;
        internal TextBox tbValidTo;

        public KeyCardEntryForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the card's fields read-only and blocks until the dialog is closed.
        /// </summary>
        public static void Show(KeyCardInfo cardInfo)
        {
            using (var form = new KeyCardEntryForm())
            {
                form.tbRoomNo.Text = cardInfo.RoomNo;
                form.tbGuestName.Text = cardInfo.GuestName;
                form.tbValidFrom.Text = cardInfo.ValidFrom.ToString("dd.MM.yyyy HH:mm");
                form.tbValidTo.Text = cardInfo.ValidTo.ToString("dd.MM.yyyy HH:mm");
                form.ShowDialog();
            }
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
            this.tbRoomNo = new TextBox();
            this.label2 = new Label();
            this.tbGuestName = new TextBox();
            this.label3 = new Label();
            this.tbValidFrom = new TextBox();
            this.label4 = new Label();
            this.tbValidTo = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Номер комнаты";
            // 
            // tbRoomNo
            // 
            this.tbRoomNo.Location = new Point(119, 12);
            this.tbRoomNo.Name = "tbRoomNo";
            this.tbRoomNo.ReadOnly = true;
            this.tbRoomNo.Size = new Size(262, 20);
            this.tbRoomNo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(37, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Гость";
            // 
            // tbGuestName
            // 
            this.tbGuestName.Location = new Point(119, 38);
            this.tbGuestName.Name = "tbGuestName";
            this.tbGuestName.ReadOnly = true;
            this.tbGuestName.Size = new Size(262, 20);
            this.tbGuestName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 67);
            this.label3.Name = "label3";
            this.label3.Size = new Size(72, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Действует с";
            // 
            // tbValidFrom
            // 
            this.tbValidFrom.Location = new Point(119, 64);
            this.tbValidFrom.Name = "tbValidFrom";
            this.tbValidFrom.ReadOnly = true;
            this.tbValidFrom.Size = new Size(262, 20);
            this.tbValidFrom.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 93);
            this.label4.Name = "label4";
            this.label4.Size = new Size(80, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Действует по";
            // 
            // tbValidTo
            // 
            this.tbValidTo.Location = new Point(119, 90);
            this.tbValidTo.Name = "tbValidTo";
            this.tbValidTo.ReadOnly = true;
            this.tbValidTo.Size = new Size(262, 20);
            this.tbValidTo.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(266, 120);
            this.button1.Name = "button1";
            this.button1.Size = new Size(115, 32);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // KeyCardEntryForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(407, 167);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbValidTo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbValidFrom);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbGuestName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbRoomNo);
            this.Controls.Add(this.label1);
            this.Name = "KeyCardEntryForm";
            this.Text = "Запись ключ-карты (эмулятор)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
