/*
 * Stand-in for the Blazor web server that the helpers and the timetable call, which can't be had
 * here. It listens on the address it is given (a loopback setting), checks X-Api-Key on the
 * posts, and does the work of the calls this library makes:
 *   POST /api/notifiers/aichat/settoken      stores the posted {Token}, answers a new id;
 *   POST /api/notifiers/horario/setdados     stores the posted timetable, answers its id (the
 *                                            data's own Id when it has one, a new one otherwise);
 *   GET  /api/notifiers/noticias/temnovidades?AppItem=N   answers the JSON boolean held for N.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace galnevex.Stubs
{
    public class BlazorServerStub : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _apiKey;

        /// <summary>Posted tokens by the id answered.</summary>
        public ConcurrentDictionary<string, string> Tokens { get; } = new ConcurrentDictionary<string, string>();
        /// <summary>Posted timetables, as JSON, by their id.</summary>
        public ConcurrentDictionary<string, JObject> Horarios { get; } = new ConcurrentDictionary<string, JObject>();
        /// <summary>Whether each app item has news; an app item not here is not found.</summary>
        public ConcurrentDictionary<int, bool> Noticias { get; } = new ConcurrentDictionary<int, bool>();

        public BlazorServerStub(string baseUrl, string apiKey)
        {
            _apiKey = apiKey;
            _listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
            _listener.Start();
            Task.Run(Listen);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception) { context.Response.StatusCode = 400; context.Response.Close(); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var status = 200;
            string reply;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var path = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod == "POST" && request.Headers["X-Api-Key"] != _apiKey)
            {
                status = 401;
                reply = "invalid api key";
            }
            else if (request.HttpMethod == "POST" && path == "/api/notifiers/aichat/settoken")
            {
                reply = Guid.NewGuid().ToString("N");
                Tokens[reply] = (string)JObject.Parse(body)["Token"];
            }
            else if (request.HttpMethod == "POST" && path == "/api/notifiers/horario/setdados")
            {
                var dados = JObject.Parse(body);
                reply = (string)dados["Id"];
                if (string.IsNullOrWhiteSpace(reply))
                    reply = Guid.NewGuid().ToString("N");
                Horarios[reply] = dados;
            }
            else if (request.HttpMethod == "GET" && path == "/api/notifiers/noticias/temnovidades"
                     && int.TryParse(request.QueryString["AppItem"], out var appItem) && Noticias.TryGetValue(appItem, out var temNovidades))
            {
                reply = temNovidades ? "true" : "false";
                context.Response.ContentType = "application/json";
            }
            else
            {
                status = 404;
                reply = "not found";
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
