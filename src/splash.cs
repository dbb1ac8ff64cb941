/*
 * A borderless splash window that stays on top and centred on screen, showing one image from the
 * form's resources and closing itself five seconds after it opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Prova
{
    public class splash : Form
    {
        private PictureBox pictureBox1;
        private Timer timer1;
        private IContainer components = null;

        public splash()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs once the timer's 5000 ms interval has passed, and closing the form ends the splash.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the timer through the components container, which owns it.
        /// </summary>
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(splash));
            this.pictureBox1 = new PictureBox();
            this.timer1 = new Timer(this.components);
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(-1, -2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(315, 302);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // splash
            // 
            this.ClientSize = new Size(312, 300);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "splash";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
