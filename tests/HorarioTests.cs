/*
 * Drives a wrapped schedule control the way a host screen would, then checks what it sends to the
 * server stub and how posted page actions reach the caller's handlers. Each test starts from a
 * rebuilt two-week window with two consecutive events and the static Config reset, because some
 * tests change the key or the Blazor switch. SetDados is the step that sends the data and loads
 * the page, so handlers and gates must be set before it and posts only work after it. The stored
 * JSON is reached through the Id at the end of the wrapped URL.
 */
using galnevex.Blazor.Gizmox.Horario;
using MilaLia.Core.Web;
using MilaLia.Core.Web.Components;
using Gizmox.WebGUI.Forms;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using A = MilaLia.Core.Web.SchedulerManagerBase.SchedulerAction;

namespace galnevex.Blazor.Gizmox.Tests
{
    public class HorarioTests
    {
        private static readonly DateTime Quarta = new DateTime(2026, 12, 23);
        private static readonly DateTime Segunda = new DateTime(2026, 12, 21);
        private HorarioControlWrapper _horario;
        /// <summary>
        /// Handlers append "name:subject" entries in call order, and the tests compare the whole
        /// list, so both the order and the count of handler runs matter.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        [SetUp]
        public void BuildWeek()
        {
            _log.Clear();
            // Config is static and shared across tests, so these two settings are put back here
            // after tests that change them.
            Config.HorarioBlazor = true;
            Config.GetHorarioApiKey = () => Host.ApiKey;
            _horario = new HorarioControlWrapper();
            _horario.SetMonday(Quarta);
            _horario.SetWorkHours(9, 18);
            _horario.SetTurma("10.º A");
            _horario.SetDataInicial(Segunda);
            // The upper limit is thirteen days after the initial date, which the week-change test
            // relies on when it posts dates past it.
            _horario.SetDataFinal(Segunda.AddDays(13));
            _horario.AddEvent("Matemática", Quarta.AddHours(9), Quarta.AddHours(10));
            _horario.AddEvent("Física", Quarta.AddHours(10), Quarta.AddHours(11));
        }

        private BlazorAspxBox Page => Host.Find<BlazorAspxBox>(_horario);
        /// <summary>
        /// The server stub keys each stored schedule by the value after the last '=' in the wrapped
        /// URL, which is the receiver's Id parameter.
        /// </summary>
        private JObject Stored => Host.Server.Horarios[Host.WrappedUrl(Page).Split('=').Last()];
        private string EventId(int index) => (string)Stored["Eventos"][index]["Id"];

        private void Post(A action, string eventId = null, DateTime? date = null, string target = null)
        {
            // The action travels as its integer value, so an undefined enum value such as 100 can
            // still be posted.
            Host.Post(Page, "horario", new { Action = (int)action, EventId = eventId, Date = date, DragDropTargetEventId = target });
        }

        /// <summary>
        /// The null-conditional keeps handlers that get no event from throwing; such calls log the
        /// name with an empty subject.
        /// </summary>
        private Action<ScheduleBoxEvent> Log(string name) => e => _log.Add(name + ":" + e?.Subject);
        private Action Log0(string name) => () => _log.Add(name);

        [Test]
        public void ConfigIsReadOnEverySend()
        {
            Config.GetHorarioApiKey = () => "chave-errada";
            // The wrapper reads the key from Config at send time, so the wrong key set just before
            // is what the server sees and refuses.
            _horario.SetDados();
            Assert.That(Page.Path, Is.Null, "a refused send loads no page");

            Config.GetHorarioApiKey = () => Host.ApiKey;
            _horario.SetDados();
            Assert.That(Host.WrappedUrl(Page), Does.StartWith(Host.BaseUrl + "/horarioreceiver?Id="));
        }

        [Test]
        public void SetDadosSendsTheWeekAndLoadsThePageOnlyOnTheFirstSend()
        {
            _horario.SetDados();
            var path = Page.Path;
            var dados = Stored;
            Assert.That((DateTime)dados["FirstDate"], Is.EqualTo(Segunda));
            Assert.That((int)dados["WorkStartHour"], Is.EqualTo(9));
            Assert.That((string)dados["Descricao"], Is.EqualTo("10.º A"));
            Assert.That((DateTime)dados["MaxDate"], Is.EqualTo(Segunda.AddDays(13)));
            Assert.That(dados["Eventos"].Select(e => (string)e["Descricao"]), Is.EqualTo(new[] { "Matemática", "Física" }));
            // An event stored as ending at 10:00 is sent as ending at 09:59:59, one second
            // earlier.
            Assert.That((DateTime)dados["Eventos"][0]["End"], Is.EqualTo(Quarta.AddHours(10).AddSeconds(-1)));
            Assert.That((bool)dados["DragAndDropEnabled"], Is.False, "load turns drag-drop off");
            Assert.That(dados["Eventos"][0]["ContextMenu"].Select(m => (string)m["Descricao"]), Has.No.Member("Permuta"));

            _horario.AddEvent("Química", Quarta.AddHours(11), Quarta.AddHours(12));
            _horario.SetDados();
            // A second send keeps the same path and the update count stays at one, so only the
            // data is resent; the stored list grows to three events.
            Assert.That(Page.Path, Is.EqualTo(path));
            Assert.That(Page.Updates, Is.EqualTo(1));
            Assert.That(Stored["Eventos"].Count(), Is.EqualTo(3));
        }

        [Test]
        public void PageEventsReachTheHandlersTheCallerSet()
        {
            _horario.SetHandlerToEventClick(Log("click"));
            _horario.SetHandlerToEventDoubleClick(Log("double"));
            _horario.SetHandlerToMenuClickDetails(Log("details"));
            _horario.SetHandlerToMenuClickEdit(Log("edit"));
            _horario.SetHandlerToMenuClickDelete(Log("delete"));
            _horario.SetHandlerToMenuClick(Log("other"));
            _horario.SetHandlerToDragToWindow(Log("window"));
            _horario.SetHandlerToMenuClickCustom((e, a) => _log.Add("custom:" + e.Subject + ":" + (int)a));
            // Drop is only delivered because drag-drop was allowed here with a handler; the delete
            // test posts a drop without this and logs nothing.
            _horario.AllowDragDrop(true, false, (a, b) => _log.Add("drop:" + a.Subject + ">" + b.Subject));
            _horario.SetHandlerToAddButton(d => _log.Add("add:" + d.ToString("yyyy-MM-dd")));
            _horario.SetHandlerToEditSchoolTimes(Log0("times"));
            _horario.SetHandlerToExtraClick(Log0("extra"));
            _horario.SetHandlerToHEClick(Log0("he"));
            // This asker always runs the yes action, so week delete and copy reach their handlers
            // after an "ask:" entry with the dialog title.
            _horario.OnDisplayAskMessageWithTwoAnswers((titulo, pergunta, sim, accaoSim, nao, accaoNao) => { _log.Add("ask:" + titulo); accaoSim(); });
            _horario.OnDisplayAskMessageToWeekDelButton(Log0("weekdelete"));
            _horario.OnDisplayAskToCopySchedule(Log0("copy"));
            _horario.SetDados();
            var mat = EventId(0);

            Post(A.EventClick, mat);
            Post(A.EventDoubleClick, mat);
            Post(A.ClickDetails, mat);
            Post(A.ClickEdit, mat);
            Post(A.ClickDelete, mat);
            Post(A.Other, mat);
            Post(A.DragToWindow, mat);
            // An action value with no named case goes to the custom menu handler together with its
            // numeric value, logged here as 100.
            Post((A)100, mat);
            Post(A.Drop, mat, target: EventId(1));
            Post(A.ButtonAdd, date: Quarta);
            Post(A.ButtonWeekDelete);
            Post(A.ButtonCopySchedule);
            Post(A.ButtonEditSchoolTimes);
            Post(A.ButtonExtraClick);
            Post(A.ButtonHEClick);
            Assert.That(_log, Is.EqualTo(new[] {
                "click:Matemática", "double:Matemática", "details:Matemática", "edit:Matemática", "delete:Matemática",
                "other:Matemática", "window:Matemática", "custom:Matemática:100", "drop:Matemática>Física", "add:2026-12-23",
                "ask:Eliminar semana", "weekdelete", "ask:Copiar horário", "copy", "times", "extra", "he" }));
        }

        [Test]
        public void DeleteIsGatedAndAnsweringNoRunsNothing()
        {
            _horario.SetHandlerToMenuClickDelete(Log("delete"));
            _horario.OnCanDeleteEvent(e => e.Subject != "Matemática");
            // Answering no runs only the no action, so the week-delete and copy handlers must stay
            // silent.
            _horario.OnDisplayAskMessageWithTwoAnswers((titulo, pergunta, sim, accaoSim, nao, accaoNao) => accaoNao?.Invoke());
            _horario.OnDisplayAskMessageToWeekDelButton(Log0("weekdelete"));
            _horario.OnDisplayAskToCopySchedule(Log0("copy"));
            _horario.SetDados();

            // The first event is refused by the gate above and never reaches the delete handler;
            // the second passes.
            Post(A.ClickDelete, EventId(0));
            Post(A.ClickDelete, EventId(1));
            Post(A.ButtonWeekDelete);
            Post(A.ButtonCopySchedule);
            Post(A.Drop, EventId(0), target: EventId(1));
            Assert.That(_log, Is.EqualTo(new[] { "delete:Física" }), "drag-drop is off after load");
        }

        [Test]
        public void WeekChangedMovesMondayInsideTheLimitsOnly()
        {
            var mensagens = new List<string>();
            _horario.OnDisplayMessage(mensagens.Add);
            _horario.SetHandlerWeekChanged(d => _log.Add(d.ToString("yyyy-MM-dd")));
            _horario.SetDados();

            // A date nine days after the initial one moves the week to the Monday seven days after
            // it, 2026-12-28, and calls the week handler once.
            Post(A.WeekChanged, date: Segunda.AddDays(9));
            Assert.That(_horario.GetMonday(), Is.EqualTo(Segunda.AddDays(7)));
            // Fifteen days after the initial date passes the thirteen-day limit, and three days
            // before it passes the lower limit; each shows a message, skips the handler and leaves
            // the week unchanged.
            Post(A.WeekChanged, date: Segunda.AddDays(15));
            Post(A.WeekChanged, date: Segunda.AddDays(-3));
            Assert.That(_log, Is.EqualTo(new[] { "2026-12-28" }));
            Assert.That(mensagens, Is.EqualTo(new[] { "Atingiu o limite máximo do horário.", "Atingiu o limite mínimo do horário." }));
            Assert.That(_horario.GetMonday(), Is.EqualTo(Segunda.AddDays(7)));
        }

        [Test]
        public void WithoutBlazorEveryCallGoesToTheClassicScheduler()
        {
            // The switch is read when the wrapper is built, so it is turned off before
            // constructing this instance.
            Config.HorarioBlazor = false;
            var classico = new HorarioControlWrapper();
            var enviados = Host.Server.Horarios.Count;
            classico.SetMonday(Quarta);
            classico.AddEvent("Matemática", Quarta.AddHours(9), Quarta.AddHours(10));
            classico.SetDados();
            Assert.That(classico.Controls.Single(), Is.InstanceOf<ScheduleManager>());
            // Setting a mid-week date and reading it back gives the earlier date two days before,
            // so the classic scheduler snaps to its own Monday.
            Assert.That(classico.GetMonday(), Is.EqualTo(Segunda));
            Assert.That(classico.GetEvents().Single().Subject, Is.EqualTo("Matemática"));
            // An unchanged count of stored schedules shows that the classic path sent nothing to
            // the server.
            Assert.That(Host.Server.Horarios.Count, Is.EqualTo(enviados));
        }
    }
}
