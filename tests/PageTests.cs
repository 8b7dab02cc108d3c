/*
 * Covers the page-hosting pieces: the box that wraps a page URL and relays its posted JSON events,
 * the docked container and titled popup built on it, and the helpers that open chat, manuals and
 * news pages. Popups are seen through the Host's shared list, which is cleared before each test,
 * so every test can assert exactly which dialogs opened. Server-side effects such as registered
 * tokens and news flags are read from or set on the shared server stub.
 */
using MilaLia.Core.Shared;
using NUnit.Framework;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Gizmox.WebGUI.Forms;

namespace galnevex.Blazor.Gizmox.Tests
{
    public class PageTests
    {
        [SetUp]
        public void ClearPopups()
        {
            Host.Popups.Clear();
        }

        [Test]
        public void PopulateWrapsTheEncodedUrlAndAddsTheTransparentBackground()
        {
            var box = new BlazorAspxBox();
            box.Populate("http://x/p?a=1&b=2");
            // The wrapped URL is form-encoded with lowercase hex escapes, so '?', '=' and '&' of
            // the inner URL can't leak into the outer query string.
            Assert.That(box.Path, Is.EqualTo("WebComponent/Blazor/BlazorASPX.aspx?blazorUrl=http%3a%2f%2fx%2fp%3fa%3d1%26b%3d2"));
            // Populate counts one update per call, which the schedule tests use to show a page was
            // loaded once.
            Assert.That(box.Updates, Is.EqualTo(1));

            var transparent = new BlazorAspxBox { FundoTransparente = true };
            transparent.Populate("http://x/");
            // The transparent flag both appends a query parameter and clears the box's own
            // background.
            Assert.That(transparent.Path, Does.EndWith("&fundo=transparente"));
            Assert.That(transparent.BackColor, Is.EqualTo(Color.Transparent));
        }

        [Test]
        public void PageEventReachesOnEventAndBlankOrBadMessagesAreDropped()
        {
            var received = new List<BlazorEvent>();
            var box = new BlazorAspxBox { OnEvent = received.Add };
            Host.Post(box, "guardar", new { Id = 7 });
            // The global prefix is needed because, inside this namespace, a bare Gizmox would
            // resolve to the enclosing galnevex.Blazor.Gizmox namespace.
            box.DeliverEvent(new global::Gizmox.WebGUI.Forms.Hosts.PostedEvent { ["message"] = " " });
            box.DeliverEvent(new global::Gizmox.WebGUI.Forms.Hosts.PostedEvent { ["message"] = "{not json" });
            // The blank and malformed messages are dropped without throwing, so only the first
            // event arrives, its message kept as the raw JSON text.
            Assert.That(received.Select(e => e.Name + ":" + e.Message), Is.EqualTo(new[] { "guardar:{\"Id\":7}" }));
        }

        private class Guardar { public int Id { get; set; } }

        [Test]
        public void GetMessageObjectParsesOnlyAMatchingNameAndGoodJson()
        {
            var ev = new BlazorEvent { Name = "guardar", Message = "{\"Id\":7}" };
            Assert.That(ev.GetMessageObject<Guardar>("guardar").Id, Is.EqualTo(7));
            // A name that doesn't match gives null instead of parsing the message.
            Assert.That(ev.GetMessageObject<Guardar>("apagar"), Is.Null);
            Assert.That(new BlazorEvent { Name = "guardar", Message = "{not json" }.GetMessageObject<Guardar>("guardar"), Is.Null);
        }

        [Test]
        public void ContainerFillsWithOnePageBoxThatGetsUrlAndEvents()
        {
            var received = new List<BlazorEvent>();
            var container = new BlazorContainer { OnEvent = received.Add };
            container.Populate("http://x/");
            var box = container.Controls.OfType<BlazorAspxBox>().Single();
            // The single box fills the container, and events posted to it are forwarded to the
            // container's handler.
            Assert.That(box.Dock, Is.EqualTo(DockStyle.Fill));
            Assert.That(Host.WrappedUrl(box), Is.EqualTo("http://x/"));
            Host.Post(box, "ok", "{}");
            Assert.That(received.Single().Name, Is.EqualTo("ok"));
        }

        [Test]
        public void PopupShowsItsTitleAndPageAndClosesByItsLabel()
        {
            var received = new List<BlazorEvent>();
            var popup = new JBlazorContainer { OnEvent = received.Add };
            popup.Populate("http://x/", "Título");
            popup.ShowDialog();
            Assert.That(Host.FindByName(popup, "lblTitulo").Text, Is.EqualTo("Título"));
            Host.Post(Host.Find<BlazorAspxBox>(popup), "ok", "{}");
            Assert.That(received.Single().Name, Is.EqualTo("ok"));

            Host.FindByName(popup, "lblClose").PerformClick();
            // Clicking the close label both hides and disposes the dialog.
            Assert.That(popup.Visible, Is.False);
            Assert.That(popup.IsDisposed, Is.True);
        }

        /// <summary>
        /// Expects exactly one popup to have opened and checks its title and fixed size before
        /// returning it.
        /// </summary>
        private static JBlazorContainer SinglePopup(string titulo, int width, int height)
        {
            var popup = (JBlazorContainer)Host.Popups.Single();
            Assert.That(Host.FindByName(popup, "lblTitulo").Text, Is.EqualTo(titulo));
            Assert.That(popup.Size, Is.EqualTo(new Size(width, height)));
            return popup;
        }

        [Test]
        public void AIChatRegistersTheTokenAndOpensTheChatOnlyForAnAcceptedKey()
        {
            AIChatHelper.OpenViewer("token-1", Host.ApiKey);
            var url = Host.WrappedUrl(Host.Find<BlazorAspxBox>(SinglePopup("Assistente virtual", 600, 450)));
            Assert.That(url, Does.StartWith(Host.BaseUrl + "/aichat?Id="));
            // The server stub records the token under the Id at the end of the chat URL, so the
            // page gets the token from the server rather than from the URL.
            Assert.That(Host.Server.Tokens[url.Split('=').Last()], Is.EqualTo("token-1"));

            Host.Popups.Clear();
            AIChatHelper.OpenViewer("token-2", "chave-errada");
            // With a key the server refuses, no dialog opens at all.
            Assert.That(Host.Popups, Is.Empty);

            // Sessions of the web application open their chats at the same time, five rounds in step.
            var tokens = Enumerable.Range(0, 20).Select(i => "sessao-" + i).ToList();
            // The barrier releases all 20 threads together in each of the five rounds, so each
            // round's calls overlap; 100 popups must come back, every one mapped to the token of
            // the thread that opened it.
            var start = new Barrier(tokens.Count);
            var sessions = tokens.Select(t => new Thread(() => { for (var n = 0; n < 5; n++) { start.SignalAndWait(); AIChatHelper.OpenViewer(t, Host.ApiKey); } })).ToList();
            sessions.ForEach(s => s.Start());
            sessions.ForEach(s => s.Join());
            var opened = Host.Popups.Select(p => Host.Server.Tokens[Host.WrappedUrl(Host.Find<BlazorAspxBox>(p)).Split('=').Last()]);
            Assert.That(opened, Is.EquivalentTo(tokens.SelectMany(t => Enumerable.Repeat(t, 5))));
        }

        [Test]
        public void ManuaisOpensTheBuiltUrlFallingBackToTheBaseSetting()
        {
            ManuaisHelper.OpenViewer(AppItem.Horarios, new List<string> { "Alunos", "Docentes" }, "http://outro/", "horário");
            ManuaisHelper.OpenViewer(AppItem.Horarios, null);
            var urls = Host.Popups.Select(p => Host.WrappedUrl(Host.Find<BlazorAspxBox>(p))).ToList();
            // Restrictions are joined with a comma and the search text is encoded as UTF-8; with
            // null restrictions and no URL, both parameters are empty and the base setting's
            // address is used.
            Assert.That(urls, Is.EqualTo(new[] {
                "http://outro/manuais?AppItem=2&Restricoes=Alunos%2cDocentes&Pesquisa=hor%c3%a1rio",
                Host.BaseUrl + "/manuais?AppItem=2&Restricoes=&Pesquisa=" }));
            // Removing the second popup lets the helper check the size and title of the first.
            Host.Popups.RemoveAt(1);
            SinglePopup("Manuais", 960, 509);
        }

        [Test]
        public void NoticiasForInternalUsersOpensOnlyWhenTheServerHasNews()
        {
            Host.Server.Noticias[(int)AppItem.Dashboard] = true;
            Host.Server.Noticias[(int)AppItem.Horarios] = false;
            var received = new List<BlazorEvent>();
            var comNovidades = new NoticiasHelper(AppItem.Dashboard);
            // The news check asks the server when the helper is built, and the result decides
            // whether the viewer opens.
            Assert.That(comNovidades.TemNovidades, Is.True);
            comNovidades.OpenViewer(received.Add);
            var box = Host.Find<BlazorAspxBox>(SinglePopup("Notícias", 960, 509));
            Assert.That(Host.WrappedUrl(box), Is.EqualTo(Host.BaseUrl + "/noticias?AppItem=1"));
            Host.Post(box, "lida", "{}");
            Assert.That(received.Single().Name, Is.EqualTo("lida"));

            Host.Popups.Clear();
            var semNovidades = new NoticiasHelper(AppItem.Horarios);
            // With no news on the server, OpenViewer opens no dialog.
            semNovidades.OpenViewer();
            Assert.That(semNovidades.TemNovidades, Is.False);
            Assert.That(Host.Popups, Is.Empty);
        }

        [Test]
        public void NoticiasCheckFailingMeansNoNews()
        {
            Assert.That(new NoticiasHelper(AppItem.Alunos).TemNovidades, Is.False, "unknown app item: not found");
            // An item the stub has no entry for, or an address nobody listens on, both give false
            // instead of an error.
            Assert.That(new NoticiasHelper(AppItem.Dashboard, "http://127.0.0.1:1/").TemNovidades, Is.False, "no server");
        }

        [Test]
        public void NoticiasForClientsAlwaysOpensTheClientUrl()
        {
            var helper = new NoticiasHelper(AppItem.Alunos, true, "user 9", false);
            // Built for clients, the helper reports news without asking the server, and the URL
            // carries the client flag, the user id with its space encoded as '+', and the all-news
            // flag.
            Assert.That(helper.TemNovidades, Is.True);
            helper.OpenViewer();
            Assert.That(Host.WrappedUrl(Host.Find<BlazorAspxBox>(SinglePopup("Notícias", 960, 509))),
                Is.EqualTo(Host.BaseUrl + "/noticias?AppItem=3&Clientes=True&IdUser=user+9&Todas=False"));
        }
    }
}
