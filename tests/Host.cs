using galnevex.Stubs;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Hosts;
using Newtonsoft.Json;
using NUnit.Framework;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace galnevex.Blazor.Gizmox.Tests
{
    /// <summary>Plays the host program: starts the server stand-in, sets Config and sees the popups.</summary>
    [SetUpFixture]
    public class Host
    {
        public const string ApiKey = "chave-de-teste";
        public static readonly string BaseUrl = ConfigurationManager.AppSettings["ManuaisUrl"].TrimEnd('/');
        public static BlazorServerStub Server;
        public static readonly List<Form> Popups = new List<Form>();

        [OneTimeSetUp]
        public void Start()
        {
            Server = new BlazorServerStub(BaseUrl, ApiKey);
            Config.GetBlazorURL = () => BaseUrl;
            Config.GetHorarioApiKey = () => ApiKey;
            Form.DialogShown += popup => { lock (Popups) Popups.Add(popup); };
            // Under Mono, System.Web's first use in NUnit's test domain swaps in a configuration
            // without this test's appSettings: the setting is given back as a Web.config holds it.
            System.Web.HttpUtility.UrlEncode(BaseUrl);
            ConfigurationManager.AppSettings.Set("ManuaisUrl", BaseUrl);
        }

        [OneTimeTearDown]
        public void Stop()
        {
            Server.Dispose();
        }

        public static T Find<T>(Control root) where T : Control
        {
            return root.Controls.OfType<T>().FirstOrDefault() ?? root.Controls.Select(Find<T>).FirstOrDefault(c => c != null);
        }

        public static Control FindByName(Control root, string name)
        {
            return root.Controls.FirstOrDefault(c => c.Name == name) ?? root.Controls.Select(c => FindByName(c, name)).FirstOrDefault(c => c != null);
        }

        /// <summary>Posts a page event, as the embedded page does, with its JSON message.</summary>
        public static void Post(AspPageBox box, string name, object message)
        {
            var json = message as string ?? JsonConvert.SerializeObject(message);
            box.DeliverEvent(new PostedEvent { ["message"] = JsonConvert.SerializeObject(new { Name = name, Message = json }) });
        }

        /// <summary>The URL that a BlazorAspxBox wraps.</summary>
        public static string WrappedUrl(AspPageBox box)
        {
            return System.Web.HttpUtility.ParseQueryString(box.Path.Substring(box.Path.IndexOf('?')))["blazorUrl"];
        }
    }
}
