/*
 * Opens the virtual assistant chat after registering an access token with the chat service.
 * OpenViewer stores the token in per-thread state and calls SendToBlazor, which posts it as JSON with
 * the API key header and, on HTTP 200, builds the chat URL from the response body. The popup opens
 * only when that URL is not blank.
 */
using MilaLia.Core.Shared;
using RestSharp;
using System;
using galnevex.Blazor;
using System.Net;

namespace galnevex.Blazor.Gizmox
{
    public class AIChatHelper
    {
        /// <summary>
        /// _AIChatURL is cleared before each send and set only on a 200 response. Both fields are
        /// per thread, so sessions opening their chats at the same time don't share them.
        /// </summary>
        [ThreadStatic]
        private static string _AIChatURL = "";
        [ThreadStatic]
        private static string _AIChatToken = "";

        /// <summary>
        /// Open assistente virtual
        /// </summary>
        /// <param name="token"></param>
        /// <param name="apikey"></param>
        public static void OpenViewer(string token, string apikey)
        {
            _AIChatToken = token;
            _AIChatURL = "";
            SendToBlazor(apikey);
            if (string.IsNullOrWhiteSpace(_AIChatURL))
                return;

            using (var popup = new JBlazorContainer())
            {
                popup.Width = 600;
                popup.Height = 450;
                popup.Populate(_AIChatURL, "Assistente virtual");
                popup.ShowDialog();
            }
        }


        /// <summary>
        /// Envia o token para o BlazorServer
        /// </summary>
        private static void SendToBlazor(string apikey)
        {
            try
            {
                var url = Services.Blazor.BlazorUrlManager.GetManuaisUrl();
                // Trim removes slashes at both ends, so "x/" yields "x/api/notifiers/aichat/" for
                // the request and "x/aichat?Id=" plus the body for the chat.
                var baseUrl = url.Trim('/') + "/api/notifiers/aichat/";
                var data = new { Token = _AIChatToken };

                var request = new RestRequest("settoken", Method.POST);
                request.AddHeader("X-Api-Key", apikey);
                // RestSharp uses this parameter's name as the body content type.
                request.AddParameter(new Parameter("application/json", Newtonsoft.Json.JsonConvert.SerializeObject(data), ParameterType.RequestBody));

                var client = new RestClient(baseUrl);
                var response = client.Execute(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var chatId = response.Content;  // raw content as string
                    _AIChatURL = $"{url.Trim('/')}/aichat?Id={chatId}";
                }
            }
            catch (Exception)
            {
                // Exceptions from the URL lookup or the request propagate to OpenViewer's caller.
                throw;
            }
        }


    }
}
