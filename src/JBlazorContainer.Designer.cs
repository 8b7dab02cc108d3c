using Gizmox.WebGUI.Forms;
using System.Drawing;

namespace galnevex.Blazor.Gizmox
{
    partial class JBlazorContainer
    {
        private System.ComponentModel.IContainer components = null;
        internal Label lblClose;
        internal Label lblTitulo;
        internal BlazorContainer blazorContainer;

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
            this.lblClose = new Label();
            this.lblTitulo = new Label();
            this.blazorContainer = new BlazorContainer();
            this.SuspendLayout();
            // 
            // lblClose
            // 
            this.lblClose.Cursor = Cursors.Hand;
            this.lblClose.Dock = DockStyle.Right;
            this.lblClose.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.ForeColor = Color.White;
            this.lblClose.Location = new Point(707, 0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new Size(33, 28);
            this.lblClose.TabIndex = 1;
            this.lblClose.Text = "X";
            this.lblClose.TextAlign = ContentAlignment.MiddleCenter;
            this.lblClose.Click += new System.EventHandler(this.LblClose_Click);
            // 
            // lblTitulo
            // 
            this.lblTitulo.Dock = DockStyle.Top;
            this.lblTitulo.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new Padding(10, 0, 0, 0);
            this.lblTitulo.Size = new Size(770, 28);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Notícias";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // blazorContainer
            // 
            this.blazorContainer.Dock = DockStyle.Fill;
            this.blazorContainer.Location = new Point(0, 28);
            this.blazorContainer.Name = "blazorContainer";
            this.blazorContainer.Size = new Size(740, 404);
            this.blazorContainer.TabIndex = 1;
            this.blazorContainer.Text = "BlazorContainer";
            // 
            // JBlazorContainer
            // 
            this.BorderColor = new BorderColor(Color.FromArgb(63, 63, 63));
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BorderWidth = new BorderWidth(3);
            this.Controls.Add(this.blazorContainer);
            this.lblTitulo.Controls.Add(this.lblClose);
            this.Controls.Add(this.lblTitulo);
            this.CustomTemplate = "PopUpMove";
            this.FormBorderStyle = FormBorderStyle.None;
            this.Size = new Size(960, 509);
            this.Text = " ";
            this.ResumeLayout(false);
        }
    }
}
