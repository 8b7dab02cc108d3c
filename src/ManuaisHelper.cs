/*
 * Opens the help manuals viewer as a 960 by 509 modal popup, building its URL from the application
 * item, the audience restrictions, a base URL and search text.
 */
using MilaLia.Core.Shared;
using System.Collections.Generic;

namespace galnevex.Blazor.Gizmox
{
    public class ManuaisHelper
    {
        /// <summary>
        /// Open manuais search form
        /// </summary>
        /// <param name="appItem"></param>
        /// <param name="restricoesPublicoAlvo"></param>
        /// <param name="url"></param>
        /// <param name="pesquisa"></param>
        public static void OpenViewer(AppItem appItem, List<string> restricoesPublicoAlvo, string url=  "", string pesquisa = "")
        {
            // The AppItem value is passed as its integer value.
            var _urlVisualizador = Services.Blazor.BlazorUrlManager.BuildUrlManuaisAjuda(url, (int)appItem, restricoesPublicoAlvo, pesquisa);
            using (var popup = new JBlazorContainer())
            {
                popup.Width = 960;
                popup.Height = 509;
                // No OnEvent is set, so events raised by the manuals page reach no handler.
                popup.Populate(_urlVisualizador, "Manuais");
                popup.ShowDialog();
            }
        }
    }
}
