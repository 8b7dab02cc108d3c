/*
 * Builds the addresses of the Blazor pages and services that the helpers open and call. Every
 * builder takes a base URL; an empty one falls back to the "ManuaisUrl" appSettings value.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Web;

namespace galnevex.Services.Blazor
{
    public static class BlazorUrlManager
    {
        public static string GetManuaisUrl()
        {
            return ConfigurationManager.AppSettings["ManuaisUrl"];
        }

        public static string BuildUrlManuaisAjuda(string url, int appItem, List<string> restricoesPublicoAlvo, string pesquisa)
        {
            var restricoes = string.Join(",", restricoesPublicoAlvo ?? new List<string>());
            return $"{Base(url)}/manuais?AppItem={appItem}&Restricoes={HttpUtility.UrlEncode(restricoes)}&Pesquisa={HttpUtility.UrlEncode(pesquisa)}";
        }

        public static string BuildUrlNoticiasVisualizador(string baseUrl, int appItem)
        {
            return $"{Base(baseUrl)}/noticias?AppItem={appItem}";
        }

        public static string BuildUrlNoticiasVisualizador(string baseUrl, int appItem, bool isClientes, string idUser, bool todas)
        {
            return $"{BuildUrlNoticiasVisualizador(baseUrl, appItem)}&Clientes={isClientes}&IdUser={HttpUtility.UrlEncode(idUser)}&Todas={todas}";
        }

        /// <summary>The GET address that answers whether the app item has news, as a JSON boolean.</summary>
        public static string BuildUrlNoticiasVerifica(string baseUrl, int appItem)
        {
            return $"{Base(baseUrl)}/api/notifiers/noticias/temnovidades?AppItem={appItem}";
        }

        private static string Base(string url)
        {
            return (string.IsNullOrWhiteSpace(url) ? GetManuaisUrl() : url).Trim('/');
        }
    }
}
