using galnevex.Blazor.Gizmox;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using MilaLia.Core.Web;

namespace galnevex.Blazor.Gizmox
{
    public class JBlazorContainer : FormBase
    {
        private IContainer components;
        internal Label lblClose;
        internal Label lblTitulo;
        internal BlazorContainer blazorContainer;

        public Action<BlazorEvent> OnEvent { get; set; }

        public JBlazorContainer()
        {
            InitializeComponent();
        }

        public void Populate(string url, string titulo)
        {
            // The window text becomes the title; the title label's default text is replaced only
            // through this form's text.
            Text = titulo;
            // Copied here, so OnEvent must be assigned before Populate to reach the page.
            blazorContainer.OnEvent = OnEvent;
            blazorContainer.Populate(url);
        }

        private void Label2_Click(object sender, EventArgs e)
        {
            // Close alone leaves the form alive, so it is disposed right after closing.
            Close();
            Dispose();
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
            this.lblClose = new global::Gizmox.WebGUI.Forms.Label();
            this.lblTitulo = new global::Gizmox.WebGUI.Forms.Label();
            this.blazorContainer = new galnevex.Blazor.Gizmox.BlazorContainer();
            this.SuspendLayout();
            // lblClose
            this.lblClose.Cursor = global::Gizmox.WebGUI.Forms.Cursors.@Hand;
            this.lblClose.Dock = global::Gizmox.WebGUI.Forms.DockStyle.@Right;
            this.lblClose.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.@Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.ForeColor = System.Drawing.Color.@White;
            this.lblClose.Location = new System.Drawing.Point(707, 0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(33, 28);
            this.lblClose.TabIndex = 1;
            this.lblClose.Text = "X";
            this.lblClose.TextAlign = System.Drawing.ContentAlignment.@MiddleCenter;
            this.lblClose.Click += new System.EventHandler(this.Label2_Click);
            // lblTitulo
            this.lblTitulo.Dock = global::Gizmox.WebGUI.Forms.DockStyle.@Top;
            this.lblTitulo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.@Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.@White;
            this.lblTitulo.Location = new System.Drawing.Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new global::Gizmox.WebGUI.Forms.Padding(10, 0, 0, 0);
            this.lblTitulo.Size = new System.Drawing.Size(770, 28);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Notícias";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.@MiddleLeft;
            // blazorContainer
            this.blazorContainer.Dock = global::Gizmox.WebGUI.Forms.DockStyle.@Fill;
            this.blazorContainer.Location = new System.Drawing.Point(0, 28);
            this.blazorContainer.Name = "blazorContainer";
            this.blazorContainer.Size = new System.Drawing.Size(740, 404);
            this.blazorContainer.TabIndex = 1;
            this.blazorContainer.Text = "BlazorContainer";
            // JBlazorContainer
            this.BorderColor = new global::Gizmox.WebGUI.Forms.BorderColor(Color.FromArgb(63, 63, 63));
            this.BorderStyle = BorderStyle.Solid;
            this.BorderWidth = new global::Gizmox.WebGUI.Forms.BorderWidth(3);
            this.Controls.Add(this.blazorContainer);
            this.CustomTemplate = "PopUpMove";
            this.FormBorderStyle = global::Gizmox.WebGUI.Forms.FormBorderStyle.@None;
            this.Size = new System.Drawing.Size(960, 509);
            this.Text = " ";
            this.ResumeLayout(false);
        }
    }

}
