using Gizmox.WebGUI.Forms;
using System.Drawing;

namespace galnevex.Blazor.Gizmox
{
    partial class BlazorContainer
    {
        private System.ComponentModel.IContainer components = null;
        public BlazorAspxBox AspPageBox1;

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
            this.AspPageBox1 = new BlazorAspxBox();
            this.SuspendLayout();
            // 
            // AspPageBox1
            // 
            this.AspPageBox1.Dock = DockStyle.Fill;
            this.AspPageBox1.Location = new Point(0, 42);
            this.AspPageBox1.Name = "AspPageBox1";
            this.AspPageBox1.Path = null;
            this.AspPageBox1.Size = new Size(645, 398);
            this.AspPageBox1.TabIndex = 0;
            // 
            // BlazorContainer
            // 
            this.Controls.Add(this.AspPageBox1);
            this.Size = new Size(645, 398);
            this.Text = "BlazorContainer";
            this.ResumeLayout(false);
        }
    }
}
