using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Prova
{
    public class Misc : Form
    {
        public NumericUpDown SR;
        public NumericUpDown SG;
        public NumericUpDown SB;
        public NumericUpDown Specint;
        public NumericUpDown direction;
        public NumericUpDown PR;
        public NumericUpDown PG;
        public NumericUpDown PB;
        public NumericUpDown Solint;
        public NumericUpDown lightq;
        public CheckBox GrassOpt;
        public CheckBox obscure;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button button1;
        private IContainer components = null;

        public bool upload = false;

        public Misc()
        {
            this.InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.upload = true;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private NumericUpDown colour(int x, int y, int maximum, int value)
        {
            NumericUpDown box = new NumericUpDown();
            box.Location = new Point(x, y);
            box.Size = new Size(56, 20);
            box.Maximum = new decimal(maximum);
            box.Value = new decimal(value);
            this.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.GrassOpt = new CheckBox();
            this.obscure = new CheckBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // specular: colour, intensity, direction
            // 
            this.label1.Location = new Point(12, 14);
            this.label1.Size = new Size(330, 20);
            this.label1.Text = "Specular R G B, intensity, direction";
            this.SR = this.colour(12, 36, 255, 0);
            this.SG = this.colour(72, 36, 255, 0);
            this.SB = this.colour(132, 36, 255, 0);
            this.Specint = this.colour(192, 36, 255, 0);
            this.direction = this.colour(252, 36, 360, 0);
            // 
            // planets: colour, intensity
            // 
            this.label2.Location = new Point(12, 66);
            this.label2.Size = new Size(330, 20);
            this.label2.Text = "Planet R G B, intensity";
            this.PR = this.colour(12, 88, 255, 168);
            this.PG = this.colour(72, 88, 255, 230);
            this.PB = this.colour(132, 88, 255, 29);
            this.Solint = this.colour(192, 88, 255, 0);
            // 
            // grass, darkness, light
            // 
            this.GrassOpt.Checked = true;
            this.GrassOpt.Location = new Point(12, 118);
            this.GrassOpt.Size = new Size(80, 20);
            this.GrassOpt.Text = "Grass";
            this.obscure.Location = new Point(100, 118);
            this.obscure.Size = new Size(80, 20);
            this.obscure.Text = "Darkness";
            this.label3.Location = new Point(192, 120);
            this.label3.Size = new Size(50, 20);
            this.label3.Text = "Light";
            this.lightq = this.colour(252, 118, 255, 0);
            // 
            // button1
            // 
            this.button1.Location = new Point(252, 150);
            this.button1.Size = new Size(80, 24);
            this.button1.Text = "Upload";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Misc
            // 
            this.ClientSize = new Size(344, 186);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.GrassOpt);
            this.Controls.Add(this.obscure);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Misc";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Misc";
            this.ResumeLayout(false);
        }
    }
}
