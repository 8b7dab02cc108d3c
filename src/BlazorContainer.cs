/*
 * User control that holds one BlazorAspxBox and forwards its transparency setting and event
 * handler to that box.
 */
using MilaLia.Core.Web;
using System;
using System.Web;
using galnevex.Blazor;

namespace galnevex.Blazor.Gizmox
{
    public partial class BlazorContainer : UserControlBase
    {
        public Action<BlazorEvent> OnEvent { get; set; }
        public BlazorContainer() : base()
        {
            InitializeComponent();
        }

        public bool FundoTransparente
        {
            get => AspPageBox1.FundoTransparente;
            set => AspPageBox1.FundoTransparente = value;
        }
        
        
        public void Populate(string url)
        {
            // OnEvent is copied at this point, so a handler assigned after Populate does not reach
            // the inner box.
            AspPageBox1.OnEvent = OnEvent;
            AspPageBox1.Populate(url);
        }

    }
}
