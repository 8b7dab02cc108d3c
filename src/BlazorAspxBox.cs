/*
 * Hosts an ASPX page that wraps a given URL and turns events posted back by that page into typed
 * objects for a caller's handler. Populate url-encodes the URL into the page's query string, adds
 * the transparency flag and refreshes the control. FireEvent reads the posted "message" value,
 * parses it as JSON into a BlazorEvent and passes it to OnEvent.
 */
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Hosts;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;

namespace galnevex.Blazor.Gizmox
{
    public class BlazorAspxBox : AspPageBox
    {
        bool _fundoTransparente;
        public Action<BlazorEvent> OnEvent { get; set; }

        public bool FundoTransparente
        {
            get => _fundoTransparente;
            set
            {
                _fundoTransparente = value;
                if (value == true)
                    BackColor = System.Drawing.Color.Transparent;
            }
        }

        public void Populate(string blazorUrl)
        {
            string path = $"WebComponent/Blazor/BlazorASPX.aspx?blazorUrl={HttpUtility.UrlEncode(blazorUrl)}";
            // FundoTransparente must be set before Populate, because the flag only reaches the
            // page through the path built here.
            path += FundoTransparente ? "&fundo=transparente" : "";
            Path = path;
            Update();
        }


        #region AspPageBox overrides
        protected override void FireEvent(IEvent objEvent)
        {
            try
            {
                var message = objEvent["message"];
                // Blank messages are dropped, and any parse or handler exception is swallowed by
                // the empty catch below.
                if (string.IsNullOrWhiteSpace(message))
                    return;
                var blazorEvent = JsonConvert.DeserializeObject<BlazorEvent>(message);
                OnEvent?.Invoke(blazorEvent);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
