// Plays a host program: starts the Blazor server stand-in at the ManuaisUrl setting, sets Config,
// and runs each job of the library, printing what it gave and what came back.
using galnevex.Blazor.Gizmox;
using galnevex.Blazor.Gizmox.Horario;
using galnevex.Stubs;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Hosts;
using MilaLia.Core.Shared;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using A = MilaLia.Core.Web.SchedulerManagerBase.SchedulerAction;

/// <summary>
/// Runs the library's jobs one after another in a single process against the in-process server
/// stub, and numbers each step on the console so that the output can be read against the code
/// below.
/// </summary>
static class Program
{
    /// <summary>
    /// The same value is given to the server stub and returned by Config.GetHorarioApiKey, so posts
    /// that carry it pass the stub's X-Api-Key check; the stub answers any post with another key
    /// with 401.
    /// </summary>
    const string ApiKey = "chave-do-exemplo";

    /// <summary>
    /// Looks at the direct children of root for a T before it descends into each child in order,
    /// and returns the first match found that way; root itself is never matched, and the result is
    /// null when nothing matches.
    /// </summary>
    static T Find<T>(Control root) where T : Control =>
        root.Controls.OfType<T>().FirstOrDefault() ?? root.Controls.Select(Find<T>).FirstOrDefault(c => c != null);

    /// <summary>
    /// Same search shape as Find, but by Name; a null result makes the callers' .Text or
    /// .PerformClick throw a NullReferenceException.
    /// </summary>
    static Control Named(Control root, string name) =>
        root.Controls.FirstOrDefault(c => c.Name == name) ?? root.Controls.Select(c => Named(c, name)).FirstOrDefault(c => c != null);

    /// <summary>
    /// Builds the posted value the way the page does: a JSON object with Name and Message, where a
    /// string message goes as it is and any other object is serialized first, so Post(box,
    /// "guardar", new { Id = 7 }) delivers {"Name":"guardar","Message":"{\"Id\":7}"} under the
    /// "message" key.
    /// </summary>
    static void Post(AspPageBox box, string name, object message) =>
        box.DeliverEvent(new PostedEvent { ["message"] = JsonConvert.SerializeObject(new { Name = name, Message = message as string ?? JsonConvert.SerializeObject(message) }) });

    static void Main()
    {
        // Throws if the setting is absent; the trailing slash is removed so the stub, which adds
        // its own slash for the listener prefix, and Config.GetBlazorURL get the same base.
        var baseUrl = ConfigurationManager.AppSettings["ManuaisUrl"].TrimEnd('/');
        // The stub stays listening until the end of Horario, which runs inside this block;
        // disposing it closes the listener.
        using (var server = new BlazorServerStub(baseUrl, ApiKey))
        {
            // Subscribed before any dialog opens; ShowDialog raises it for every form, and if a
            // form has no lblTitulo or no BlazorAspxBox the handler throws inside that ShowDialog
            // call.
            Form.DialogShown += popup => Console.WriteLine($"   popup \"{Named(popup, "lblTitulo").Text}\" {popup.Width}x{popup.Height} page {Find<BlazorAspxBox>(popup).Path}");

            Console.WriteLine("1. Config");
            // Config is filled in before any helper or wrapper is used; step 14 later sets
            // HorarioBlazor back to false.
            Config.GetBlazorURL = () => baseUrl;
            Config.GetHorarioApiKey = () => ApiKey;
            Config.HorarioBlazor = true;
            Console.WriteLine($"   GetBlazorURL {Config.GetBlazorURL()}, HorarioBlazor {Config.HorarioBlazor}");

            Console.WriteLine("2. BlazorAspxBox.Populate");
            var box = new BlazorAspxBox();
            box.Populate("https://blazor.local/p?a=1");
            Console.WriteLine($"   {box.Path}");
            // A second box, with FundoTransparente set before Populate; this one is kept for steps
            // 3 and 4.
            box = new BlazorAspxBox { FundoTransparente = true };
            box.Populate("https://blazor.local/p?a=1");
            Console.WriteLine($"   {box.Path} back colour {box.BackColor.Name}");

            Console.WriteLine("3. and 4. page events and GetMessageObject");
            // Reads the same event under two names to print both results; the ?. and ?? 0 keep the
            // line from throwing when either result is null.
            box.OnEvent = ev => Console.WriteLine($"   OnEvent {ev.Name} {ev.Message} -> Id {ev.GetMessageObject<Dictionary<string, int>>("guardar")?["Id"]}, as 'apagar': {ev.GetMessageObject<Dictionary<string, int>>("apagar")?.Count ?? 0} values");
            Post(box, "guardar", new { Id = 7 });
            // An empty message and a message that isn't JSON, both delivered raw rather than
            // through Post.
            box.DeliverEvent(new PostedEvent { ["message"] = "" });
            box.DeliverEvent(new PostedEvent { ["message"] = "{bad json" });
            Console.WriteLine("   blank and bad messages dropped");

            Console.WriteLine("5. BlazorContainer");
            var container = new BlazorContainer { OnEvent = ev => Console.WriteLine($"   container OnEvent {ev.Name}") };
            container.Populate("https://blazor.local/c");
            Console.WriteLine($"   {container.Controls.Count} control, docked {Find<BlazorAspxBox>(container).Dock}, page {Find<BlazorAspxBox>(container).Path}");
            // The message is already a string, so Post sends "{}" without serializing it again.
            Post(Find<BlazorAspxBox>(container), "ok", "{}");

            Console.WriteLine("6. JBlazorContainer");
            var jpopup = new JBlazorContainer { OnEvent = ev => Console.WriteLine($"   popup OnEvent {ev.Name}") };
            jpopup.Populate("https://blazor.local/j", "Título");
            // In the stub, ShowDialog sets Visible and raises DialogShown, so the handler above
            // prints the popup's title, size and page.
            jpopup.ShowDialog();
            Post(Find<BlazorAspxBox>(jpopup), "ok", "{}");
            // PerformClick raises the label's Click event, just as a user click would.
            Named(jpopup, "lblClose").PerformClick();
            // In the stub, Close only clears Visible, and IsDisposed becomes true only through
            // Dispose.
            Console.WriteLine($"   close label clicked: visible {jpopup.Visible}, disposed {jpopup.IsDisposed}");

            Console.WriteLine("7. AIChatHelper.OpenViewer with the right key, then a wrong one");
            // The stub keeps a token only when the posted X-Api-Key matches, storing it under a
            // new id that it returns as its answer.
            AIChatHelper.OpenViewer("token-123", ApiKey);
            Console.WriteLine($"   server tokens: {string.Join(", ", server.Tokens.Select(t => t.Key + "=" + t.Value))}");
            AIChatHelper.OpenViewer("token-456", "chave-errada");
            Console.WriteLine($"   wrong key: {server.Tokens.Count} token stored, no popup");

            Console.WriteLine("8. ManuaisHelper.OpenViewer with and without a URL");
            ManuaisHelper.OpenViewer(AppItem.Horarios, new List<string> { "Alunos", "Docentes" }, "https://manuais.local/", "horário");
            ManuaisHelper.OpenViewer(AppItem.Horarios, new List<string>());

            Console.WriteLine("9. NoticiasHelper for internal users");
            // Dashboard and Horarios are given answers, but Alunos is left out, so the stub
            // answers 404 for it.
            server.Noticias[(int)AppItem.Dashboard] = true;
            server.Noticias[(int)AppItem.Horarios] = false;
            foreach (var item in new[] { AppItem.Dashboard, AppItem.Horarios, AppItem.Alunos })
            {
                var noticias = new NoticiasHelper(item);
                Console.WriteLine($"   {item}: TemNovidades {noticias.TemNovidades}");
                noticias.OpenViewer(ev => Console.WriteLine($"   news OnEvent {ev.Name}"));
            }

            Console.WriteLine("10. NoticiasHelper for clients");
            var clientes = new NoticiasHelper(AppItem.Alunos, true, "cliente 42", true);
            Console.WriteLine($"   TemNovidades {clientes.TemNovidades}");
            clientes.OpenViewer();

            // Runs inside the using block so the timetable posts still reach a listening stub.
            Horario(server);
        }
    }

    static void Horario(BlazorServerStub server)
    {
        Console.WriteLine("11. HorarioControlWrapper with HorarioBlazor = true");
        // This value is a Monday, and every later date is an offset from it.
        var monday = new DateTime(2026, 12, 21);
        var horario = new HorarioControlWrapper();
        // Given the Wednesday of the same week, two days after monday.
        horario.SetMonday(monday.AddDays(2));
        horario.SetWorkHours(8, 19);
        horario.SetTurma("10.º A");
        // The limits run from monday to monday plus 13 days inclusive, which step 13 tests from
        // inside and from both sides.
        horario.SetDataInicial(monday);
        horario.SetDataFinal(monday.AddDays(13));
        horario.AddEvent("Matemática", monday.AddHours(9), monday.AddHours(10));
        horario.AddEvent("Física", monday.AddHours(10), monday.AddHours(11));
        horario.SetDados();
        var page = Find<BlazorAspxBox>(horario);
        // Takes the text after the last "Id%3d" (a URL-encoded "Id=") in the page path as the key
        // into server.Horarios; if the path has no such text, Last returns the whole path and the
        // lookup throws a KeyNotFoundException.
        var id = page.Path.Split(new[] { "Id%3d" }, StringSplitOptions.None).Last();
        Console.WriteLine($"   page {page.Path}");
        Console.WriteLine($"   server stored {server.Horarios[id].ToString(Formatting.None)}");
        horario.AddEvent("Química", monday.AddDays(1).AddHours(9), monday.AddDays(1).AddHours(10));
        // The stub stores a timetable under the data's own Id when it carries one and overwrites
        // what is there, so the count below reads the replaced entry.
        horario.SetDados();
        Console.WriteLine($"   second send: {server.Horarios[id]["Eventos"].Count()} events stored under the same id, page reloaded {page.Updates} time(s)");

        Console.WriteLine("12. timetable page events");
        horario.SetHandlerToEventClick(e => Console.WriteLine($"   event click {e.Subject}"));
        horario.SetHandlerToEventDoubleClick(e => Console.WriteLine($"   event double-click {e.Subject}"));
        horario.SetHandlerToMenuClickDetails(e => Console.WriteLine($"   details {e.Subject}"));
        horario.SetHandlerToMenuClickEdit(e => Console.WriteLine($"   edit {e.Subject}"));
        horario.SetHandlerToMenuClickDelete(e => Console.WriteLine($"   delete {e.Subject}"));
        horario.SetHandlerToMenuClick(e => Console.WriteLine($"   other menu item {e.Subject}"));
        horario.SetHandlerToDragToWindow(e => Console.WriteLine($"   drag to window {e.Subject}"));
        horario.SetHandlerToMenuClickCustom((e, a) => Console.WriteLine($"   custom menu {(int)a} on {e.Subject}"));
        horario.AllowDragDrop(true, false, (a, b) => Console.WriteLine($"   drag-drop {a.Subject} onto {b.Subject}"));
        horario.SetHandlerToAddButton(d => Console.WriteLine($"   add on {d:yyyy-MM-dd}"));
        horario.SetHandlerToEditSchoolTimes(() => Console.WriteLine("   edit school times"));
        horario.SetHandlerToExtraClick(() => Console.WriteLine("   extra button"));
        horario.SetHandlerToHEClick(() => Console.WriteLine("   HE button"));
        // Refuses deletion of Física only; step 12 posts that delete to show the refusal.
        horario.OnCanDeleteEvent(e => e.Subject != "Física");
        // Captured by the closure below, so changing it before a later Send switches which answer
        // is given.
        var answer = true;
        horario.OnDisplayAskMessageWithTwoAnswers((titulo, pergunta, sim, accaoSim, nao, accaoNao) =>
        {
            Console.WriteLine($"   asked \"{titulo}: {pergunta}\" answered {(answer ? sim : nao)}");
            (answer ? accaoSim : accaoNao)?.Invoke();
        });
        horario.OnDisplayAskMessageToWeekDelButton(() => Console.WriteLine("   week deleted"));
        horario.OnDisplayAskToCopySchedule(() => Console.WriteLine("   schedule copied"));
        horario.OnDisplayMessage(m => Console.WriteLine($"   message: {m}"));
        horario.SetHandlerWeekChanged(d => Console.WriteLine($"   week changed to {d:yyyy-MM-dd}"));
        // Sent again after the handlers are set, and the event ids below are read from this latest
        // stored timetable by their positions in its Eventos array.
        horario.SetDados();
        var eventos = server.Horarios[id]["Eventos"].Select(e => (string)e["Id"]).ToList();
        // A negative index means no event, so EventId or DragDropTargetEventId is sent as null,
        // and the action goes as its enum number.
        void Send(A action, int evento = -1, DateTime? date = null, int target = -1) =>
            Post(page, "horario", new { Action = (int)action, EventId = evento < 0 ? null : eventos[evento], Date = date, DragDropTargetEventId = target < 0 ? null : eventos[target] });
        // (A)100 lies outside the enum's values, whose highest is ButtonHEClick.
        foreach (var action in new[] { A.EventClick, A.EventDoubleClick, A.ClickDetails, A.ClickEdit, A.ClickDelete, A.Other, A.DragToWindow, (A)100 })
            Send(action, 0);
        Console.WriteLine("   delete of Física (refused by CanDeleteEvent):");
        Send(A.ClickDelete, 1);
        // Drops the event at position 0 onto the event at position 1.
        Send(A.Drop, 0, target: 1);
        Send(A.ButtonAdd, date: monday.AddDays(3));
        Send(A.ButtonWeekDelete);
        Send(A.ButtonCopySchedule);
        // From here, the ask handler takes the "no" branch, so the second week delete runs the
        // second answer's action.
        answer = false;
        Send(A.ButtonWeekDelete);
        Send(A.ButtonEditSchoolTimes);
        Send(A.ButtonExtraClick);
        Send(A.ButtonHEClick);

        Console.WriteLine("13. week navigation");
        // Plus 9 days lies inside the limits; plus 20 and minus 5 fall after and before them.
        Send(A.WeekChanged, date: monday.AddDays(9));
        Console.WriteLine($"   Monday now {horario.GetMonday():yyyy-MM-dd}");
        Send(A.WeekChanged, date: monday.AddDays(20));
        Send(A.WeekChanged, date: monday.AddDays(-5));
        Console.WriteLine($"   Monday still {horario.GetMonday():yyyy-MM-dd}");

        Console.WriteLine("14. HorarioControlWrapper with HorarioBlazor = false");
        // Set before the second wrapper is built; stored is taken before its SetDados so that the
        // difference shows how many timetables reach the server in this mode.
        Config.HorarioBlazor = false;
        var classico = new HorarioControlWrapper();
        var stored = server.Horarios.Count;
        classico.SetMonday(monday.AddDays(4));
        classico.AddEvent("Matemática", monday.AddHours(9), monday.AddHours(10));
        classico.SetDados();
        // Single throws unless the wrapper has exactly one child control.
        Console.WriteLine($"   control {classico.Controls.Single().GetType().Name}, Monday {classico.GetMonday():yyyy-MM-dd}, events {string.Join(", ", classico.GetEvents().Select(e => e.Subject))}, timetables sent {server.Horarios.Count - stored}");
    }
}
