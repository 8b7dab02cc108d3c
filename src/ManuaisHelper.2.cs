using galnevex.Blazor.Gizmox;
using galnevex.Services.Blazor;
using MilaLia.Core.Common;
using MilaLia.Core.Shared;
using System.Collections.Generic;

namespace galnevex.Blazor.Gizmox
{
    public class ManuaisHelper
    {
        public static void OpenViewer( AppItem appItem,
                                       List<string> restricoesPublicoAlvo,
                                       string url = "",
                                       string pesquisa = "")
        {
            // The default empty url and pesquisa are passed through unchanged to the URL builder.
            var urlVisualizador = BlazorUrlManager.BuildUrlManuaisAjuda(url, (int)appItem, restricoesPublicoAlvo, pesquisa);
            // The form is disposed when ShowDialog returns.
            using (var frmNoticia = new JBlazorContainer())
            {
                frmNoticia.Width = 960;
                frmNoticia.Height = 509;
                frmNoticia.Populate(urlVisualizador, "Manuais");
                frmNoticia.ShowDialog();
            }
        }
    }
}
