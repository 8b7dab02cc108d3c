/*
 * Borderless popup form that sets its caption, then hands an event handler and a URL down to its
 * embedded BlazorContainer; clicking the close label closes and disposes the form.
 */
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web;
using Newtonsoft.Json;
using System;
using System.Web;
using galnevex.Blazor;

namespace galnevex.Blazor.Gizmox
{
    public partial class JBlazorContainer : FormBase
    {
        public JBlazorContainer() : base()
        {
            InitializeComponent();
        }

        public Action<BlazorEvent> OnEvent { get; set; }

        public void Populate(string url, string titulo)
        {
            Text = titulo;
            lblTitulo.Text = titulo;
            // Set OnEvent on this form before calling Populate, since it is copied down here.
            blazorContainer.OnEvent = OnEvent;
            blazorContainer.Populate(url);
        }

        private void LblClose_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }
    }

}
