using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Hosts;
using Newtonsoft.Json;
using System;

namespace galnevex.Blazor.Gizmox
{
    public class BlazorAspxBox : AspPageBox
    {
        public Action<BlazorEvent> OnEvent { get; set; }
        public void Populate(string blazorUrl)
        {
            // The target URL is percent-encoded so its own '?', '&' and '=' stay inside the single
            // blazorUrl query value.
            string url = "WebComponent/Blazor/BlazorASPX.aspx?blazorUrl=" + System.Web.HttpUtility.UrlEncode(blazorUrl);
            Path = url;
            Update();
        }

        protected override void FireEvent(IEvent objEvent)
        {
            try
            {
                string message = objEvent["message"];
                // Events without a non-blank "message" are dropped before any deserialization is
                // attempted.
                if (string.IsNullOrWhiteSpace(message)) return;
                BlazorEvent blazorEvent = JsonConvert.DeserializeObject<BlazorEvent>(message);
                OnEvent?.Invoke(blazorEvent);
            }
            catch (Exception) { throw; }
        }
    }
}
