using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;

namespace galnevex.Blazor.Gizmox
{
    public class AIChatHelper
    {
        private static string _AIChatURL = "";
        private static string _AIChatToken = "";

        /// <summary>
        /// Stores the token and registers it remotely. The dialog opens only once a chat URL
        /// exists.
        /// </summary>
        public static void OpenViewer(string token, string apikey)
        {
            _AIChatToken = token;
            SendToBlazor(apikey);
            // _AIChatURL is static and keeps the value from an earlier 200 reply, so a request
            // without one still opens the last chat URL.
            if (string.IsNullOrWhiteSpace(_AIChatURL))
                return;            
            using (var bc = new JBlazorContainer())
            {                                
                bc.Width = 600;
                bc.Height = 450;
                bc.Populate(_AIChatURL, "Assistente virtual");
                bc.ShowDialog();
            }
        }

        private static void SendToBlazor(string apikey)
        {
            try
            {
                var manuaisUrl = Services.Blazor.BlazorUrlManager.GetManuaisUrl();
                // Trim('/') keeps the joins free of double slashes: "base/" becomes
                // "base/api/notifiers/aichat/".
                var baseUrl = string.Concat(manuaisUrl.Trim('/'), "/api/notifiers/aichat/");
                var dados = new
                {
                    Message = _AIChatToken
                };
                var resource = "settoken";
                var request = new RestRequest(resource, Method.POST);
                request.AddHeader("X-Api-Key", apikey);
                request.AddParameter("application/json", JsonConvert.SerializeObject(dados), ParameterType.RequestBody);
                IRestResponse response = new RestClient(baseUrl).Execute(request);
                // Only a 200 reply updates the URL, and its body is used unchanged as the chat Id.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var id = response.Content;
                    _AIChatURL = string.Format("{0}/aichat?Id={1}", manuaisUrl.Trim('/'), id);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
