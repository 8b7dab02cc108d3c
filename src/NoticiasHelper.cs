/*
 * Prepares and opens the news viewer popup. Each constructor builds the viewer URL once and sets
 * TemNovidades: for internal users by querying the news check endpoint, and for clients always
 * true. OpenViewer then shows a 960 by 509 modal popup with that URL and an optional event
 * handler. It does nothing when TemNovidades is false.
 */
using MilaLia.Core.Shared;
using System;
using galnevex.Blazor;

namespace galnevex.Blazor.Gizmox
{

    public class NoticiasHelper
    {
        bool _temNovidades;
        public bool TemNovidades => _temNovidades;
        string _baseURL = "";
        string _urlVisualizador = "";

        /// <summary>
        /// Prepara um novo NoticiasHelper para usuario internos
        /// Caso o user não tenha notícias disponivéis - Sinalizado por TemNovidades, NÂO é POSSIVEL abrir o Helper (OpenViewer)
        /// </summary>
        public NoticiasHelper(AppItem appItem, string baseUrl = "")
        {
            _baseURL = baseUrl;
            _urlVisualizador = Services.Blazor.BlazorUrlManager.BuildUrlNoticiasVisualizador(baseUrl, (int)appItem);
            // This runs a blocking HTTP GET during construction, and _baseURL must already be set
            // because CheckTemNoticias reads it.
            _temNovidades = CheckTemNoticias(appItem);
        }

        /// <summary>
        /// Prepara um novo NoticiasHelper para usuario clientes
        /// Caso o user não tenha notícias disponivéis - Sinalizado por TemNovidades, NÂO é POSSIVEL abrir o Helper (OpenViewer)
        /// </summary>
        public NoticiasHelper(AppItem appItem, bool isClientes, string idUser, bool todas, string baseUrl = "")
        {
            _baseURL = baseUrl;
            _urlVisualizador = Services.Blazor.BlazorUrlManager.BuildUrlNoticiasVisualizador(baseUrl, (int)appItem, isClientes, idUser, todas);
            _temNovidades = true; // Não vamos checar para os clientes.
        }

        /// <summary>
        /// Returns the boolean parsed from the body on HTTP 200; any other status, or an exception,
        /// counts as no news.
        /// </summary>
        private bool CheckTemNoticias(AppItem appItem)
        {
            try
            {
                var client = new RestSharp.RestClient(Services.Blazor.BlazorUrlManager.BuildUrlNoticiasVerifica(_baseURL, (int)appItem));
                var request = new RestSharp.RestRequest("/", RestSharp.Method.GET);
                RestSharp.IRestResponse<bool> response = client.Execute<bool>(request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return response.Data;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Open viewer de noticias
        /// </summary>
        public void OpenViewer()
        {
            // Passing null leaves the popup without a handler, so events from the news page are
            // dropped.
            OpenViewer(null);
        }

        /// <summary>
        /// Open viewer de noticias
        /// </summary>
        /// <param name="onEvent"></param>
        public void OpenViewer(Action<BlazorEvent> onEvent)
        {
            if (!_temNovidades)
                return;

            using (var popup = new JBlazorContainer())
            {
                popup.Width = 960;
                popup.Height = 509;
                // OnEvent is set before Populate because JBlazorContainer copies it down during
                // Populate.
                popup.OnEvent = onEvent;
                popup.Populate(_urlVisualizador, "Notícias");
                popup.ShowDialog();
            }
        }

    }

}
