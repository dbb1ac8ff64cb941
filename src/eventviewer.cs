using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Prova
{
    public class eventviewer : Form
    {
        public Label label1;
        public Label label2;
        public Label label3;
        public Label label4;
        public Label label5;
        private Button button1;
        private IContainer components = null;

        public eventviewer()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1 ... label5
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(300, 20);
            this.label2.Location = new Point(12, 36);
            this.label2.Size = new Size(300, 20);
            this.label3.Location = new Point(12, 60);
            this.label3.Size = new Size(300, 20);
            this.label4.Location = new Point(12, 84);
            this.label4.Size = new Size(300, 20);
            this.label5.Location = new Point(12, 108);
            this.label5.Size = new Size(300, 20);
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(232, 136);
            this.button1.Size = new Size(80, 24);
            this.button1.Text = "Next";
            // 
            // eventviewer
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(324, 172);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "eventviewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Events";
            this.ResumeLayout(false);
        }
    }
}
