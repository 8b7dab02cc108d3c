using galnevex.Blazor.Gizmox;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using MilaLia.Core.Web;

namespace galnevex.Blazor.Gizmox
{
    public class BlazorContainer : UserControlBase
    {
        private IContainer components;
        public BlazorAspxBox AspPageBox1;

        public Action<BlazorEvent> OnEvent { get; set; }

        public BlazorContainer()
        {
            InitializeComponent();
        }

        public void Populate(string url)
        {
            // The handler is copied at populate time, so OnEvent must be set before calling
            // Populate; later assignments do not reach the box.
            AspPageBox1.OnEvent = OnEvent;
            AspPageBox1.Populate(url);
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
            AspPageBox1 = new BlazorAspxBox();
            SuspendLayout();
            // AspPageBox1
            AspPageBox1.Dock = DockStyle.Fill;
            AspPageBox1.Location = new Point(0, 42);
            AspPageBox1.Name = "AspPageBox1";
            AspPageBox1.Path = null;
            AspPageBox1.Size = new Size(645, 398);
            AspPageBox1.TabIndex = 0;
            Controls.Add(AspPageBox1);
            // BlazorContainer
            Size = new Size(645, 398);
            Text = "BlazorContainer";
            ResumeLayout(false);
        }
    }
}
