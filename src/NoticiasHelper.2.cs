using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using MilaLia.Core;
using MilaLia.Core.Common;
using MilaLia.Core.Shared;
using galnevex.Services.Blazor;

namespace galnevex.Blazor.Gizmox
{
    public class NoticiasHelper
    {
        private bool _temNovidades = false;
        public bool TemNovidades { get { return _temNovidades; } }
        private string _baseURL = "";
        private string _urlVisualizador = "";

        public NoticiasHelper(AppItem appItem, 
                              string baseUrl = "")
        {
            _baseURL = baseUrl;
            _urlVisualizador = BlazorUrlManager.BuildUrlNoticiasVisualizador(baseUrl, (int)appItem);
            // The server check runs inside the constructor, so constructing this helper costs one
            // HTTP round trip.
            _temNovidades = CheckTemNoticias(appItem);
        }

        public NoticiasHelper(AppItem appItem, 
                              bool isClientes,
                              string idUser,
                              bool todas,
                              string baseUrl = "")
        {
            _baseURL = baseUrl;
            _urlVisualizador = BlazorUrlManager.BuildUrlNoticiasVisualizador(baseUrl, (int)appItem, isClientes, idUser, todas);
            // This overload skips the server check and always allows the viewer to open.
            _temNovidades = true;
        }

        private bool CheckTemNoticias(AppItem appItem)
        {
            try
            {
                var client = new RestClient(BlazorUrlManager.BuildUrlNoticiasVerifica(_baseURL, (int)appItem));
                var request = new RestRequest("/", Method.GET);
                var response = client.Execute<bool>(request);
                // Any non-OK status, like any exception, counts as no news, so a failing server
                // never blocks the caller.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var verdadeiro = response.Data;
                    return verdadeiro;
                }
                return false;
            }
            catch (Exception)
            {                
                return false;
            }
        }

        public void OpenViewer()
        {
            // Opens without an event handler, so events from the page are ignored.
            OpenViewer(null);
        }
        public void OpenViewer(Action<BlazorEvent> onEvent)
        {
            // Without news nothing is shown and onEvent is never called.
            if (!_temNovidades) return;
            using (var frmNoticia = new JBlazorContainer())
            {
                frmNoticia.Width = 960;
                frmNoticia.Height = 509;
                frmNoticia.OnEvent = onEvent;
                frmNoticia.Populate(_urlVisualizador, "Notícias");
                frmNoticia.ShowDialog();
            }
        }


    }
}
