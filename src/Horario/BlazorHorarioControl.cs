/*
 * Hosts a week schedule drawn by a Blazor page inside a Gizmox WebGUI control, with the same calls
 * as the classic scheduler. Setters only change one DadosHorario object and a dictionary of events
 * keyed by generated ids. SetDados turns that state into JSON and posts it to the Blazor server's
 * horario notifier endpoint; when no Id was held before the call and the post succeeds, it loads
 * the receiver page for the returned Id into the embedded container. Clicks, drops and button
 * presses come back as JSON messages through the container's OnEvent. HandleBlazorEvent decodes
 * them, looks events up by the same ids and passes them to handlers held by the base class.
 * Changes reach the page only when SetDados is called again.
 */
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web;
using MilaLia.Core.Web.Components;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using static galnevex.Blazor.Gizmox.Horario.BlazorHorarioModels;

namespace galnevex.Blazor.Gizmox.Horario
{
    public class BlazorHorarioControl : SchedulerManagerBase, IScheduleManager
    {
        /// <summary>
        /// Default menu for events that have no menu of their own. Each item's Tag holds a
        /// SchedulerAction value, which SetDadosToSend sends as the item's action, so the page
        /// reports the chosen action back.
        /// </summary>
        private ContextMenu _cmCalendario;
        /// <summary>
        /// Holds all the state sent to the page; SendToBlazor serializes this object as a whole.
        /// </summary>
        private DadosHorario _dados = new DadosHorario();
        /// <summary>
        /// Keys are GUIDs in "N" format (32 hex digits, no dashes). A key is sent as the event's Id
        /// and comes back in page messages, which is how TryGetEvent finds the event again.
        /// </summary>
        private Dictionary<string, ScheduleBoxEvent> _events = new Dictionary<string, ScheduleBoxEvent>();
        private Action _actionToHEClick;
        private IContainer components;

        public BlazorHorarioControl()
        {
            InitializeComponent();
            // Routes every message from the embedded page to HandleBlazorEvent.
            blazorContainer.OnEvent = HandleBlazorEvent;
            BuildContextMenuCalendario();
        }

        private void BuildContextMenuCalendario()
        {
            // Permuta must stay at position 0, because AllowDragDrop shows or hides it through
            // MenuItems[0]. Each Index is sent as the item's Ordem.
            _cmCalendario = new ContextMenu();
            _cmCalendario.MenuItems.AddRange(new MenuItem[] {
                new MenuItem() {Index = 0, Text = "Permuta", Tag = (int)SchedulerAction.Drag},
                new MenuItem() {Index = 1, Text = "Detalhes", Tag = (int)SchedulerAction.ClickDetails},
                new MenuItem() {Index = 2, Text = "Editar", Tag = (int)SchedulerAction.ClickEdit},
                new MenuItem() {Index = 3, Text = "Eliminar", Tag = (int)SchedulerAction.ClickDelete},
                new MenuItem() {Index = 4, Text = "Permutar para...", Tag= (int)SchedulerAction.DragToWindow }
            });
        }

        public void SetWorkHours(int startWorkHour, int endWorkHour)
        {
            _dados.WorkStartHour = startWorkHour;
            _dados.WorkEndHour = endWorkHour;
        }

        private void BlazorHorarioControl_Load(object sender, EventArgs e)
        {
            // Load turns drag and drop off and clears its handler, so an AllowDragDrop call made
            // before the control loads is overwritten here.
            AllowDragDrop(false);
        }

        /// <summary>
        /// Maps every item to the Other action and ignores its Tag, unlike SetDadosToSend, which
        /// reads the Tag.
        /// </summary>
        private List<ContextMenuItem> GetContextMenu(ContextMenu cm)
        {
            var result = new List<ContextMenuItem>();
            foreach (MenuItem mi in cm.MenuItems)
            {
                result.Add(new ContextMenuItem()
                {
                    Accao = (int)SchedulerAction.Other,
                    Descricao = mi.Text
                });
            }
            return result;
        }

        #region IScheduleManager Implementation

        /// <summary>
        /// Has no effect here; the page receives only item text and actions.
        /// </summary>
        public void SetIconsToContextMenuItems(AssemblyResourceHandle edit, AssemblyResourceHandle del, AssemblyResourceHandle detail, AssemblyResourceHandle from, AssemblyResourceHandle to)
        {
        }

        public void SetCustomTemplate(string buttonDateSelect, string buttonAddEvent, string buttonWeekDel, string buttonWeekBefore, string buttonWeekAfter, string buttonCopy, string buttonTimes)
        {
        }

        public void SetTurma(string turma)
        {
            _dados.Descricao = turma;
        }

        public void GoToWorkStartHour()
        {
        }

        /// <summary>
        /// Hiding item 0 keeps Permuta out of every menu sent later, since SetDadosToSend skips
        /// invisible items; while drag and drop is disabled, Dropped also ignores drop messages.
        /// </summary>
        public void AllowDragDrop(bool allow, bool autoChangeEvent = false, Action<ScheduleBoxEvent, ScheduleBoxEvent> action = null)
        {
            _cmCalendario.MenuItems[0].Visible = allow;
            _dados.DragAndDropEnabled = allow;
            _dados.AutoChangeEvent = autoChangeEvent;
            _actionToDragDrop = action;            
        }

        /// <summary>
        /// Read-only mode also changes AddEvent, so call this before adding events: events added
        /// afterwards without an explicit menu get no default menu.
        /// </summary>
        public void SetReadOnly(bool allowEventDoubleClick = false)
        {
            _dados.ReadOnly = true;
            _dados.ReadOnlyAllowDoubleClick = allowEventDoubleClick;
        }

        public void SetButtonTemposVisibilityTo(bool visibleValue)
        {
            _dados.ShowBtnTempos = visibleValue;
        }

        public void SetButtonWeekDeleteVisibilityTo(bool visibleValue)
        {
            _dados.ShowBtnWeekDelete = visibleValue;
        }

        public void SetMonday(DateTime value, bool yyyy = true)
        {
            // Stores the date that the inherited GetMonday(DateTime) derives from value; it is
            // sent as the first date shown.
            _dados.FirstDate = GetMonday(value);
        }

        public DateTime GetMonday()
        {
            return _dados.FirstDate;
        }

        /// <summary>
        /// After clearing, messages that still carry old ids resolve to null in TryGetEvent until
        /// SetDados sends the new list.
        /// </summary>
        public void CleanEvents()
        {
            _customContextMenu = null;
            _events.Clear();
        }

        public ScheduleBoxEvent AddEvent(string strSubject, DateTime objStart, DateTime objEnd, object objTag = null, ContextMenu objCMenu = null)
        {
            // Stores the end one second earlier, e.g. 10:00–11:00 becomes 10:00–10:59:59. For a
            // zero-length input such as 10:00–10:00, 09:59:59 is before the start, so End is
            // clamped to 10:00.
            var endTime = objEnd.AddSeconds(-1);
            if (endTime < objStart)
                endTime = objStart;
            var sbe = new ScheduleBoxEvent()
            {
                Subject = strSubject,
                Start = objStart,
                End = endTime
            };
            // Every call gets a new key, so adding the same subject and times twice gives two
            // separate events.
            _events.Add(Guid.NewGuid().ToString("N"), sbe);
            if (objTag != null)
                sbe.Tag = objTag;
            // An explicit menu always wins; the shared default menu is given only when no menu was
            // passed and the control is not read-only.
            if (objCMenu == null && !_dados.ReadOnly)
                sbe.ContextMenu = _cmCalendario;
            else if (objCMenu != null)
                sbe.ContextMenu = objCMenu;
            return sbe;
        }

        public void RemoveContextMenu(ScheduleBoxEvent evento)
        {
            evento.ContextMenu = null;
        }

        public void SetEventBackgroundColor(ScheduleBoxEvent evento, Color color)
        {
            evento.BackgroundColor = color;
        }

        public void SetHandlerToExtraClick(Action action)
        {
            _actionToExtraClick = action;
            // Whether the extra button is shown follows whether a handler exists; passing null
            // hides it from the next SetDados on.
            _dados.ShowBtnExtra = action != null;
        }

        public override void SetHandlerToHorasExtraClick(Action action)
        {
            _actionToHEClick = action;
            _dados.ShowBtnHorasExtra = action != null;
        }

        #endregion IScheduleManager Implementation

        #region Blazor Events Actions
        /// <summary>
        /// Shape of every message from the page. Fields that are missing from the JSON stay null,
        /// so Action falls back to Other and EventId resolves to no event.
        /// </summary>
        private class HorarioEvent
        {
            public int? Action { get; set; }
            public string EventId { get; set; }
            public DateTime? Date { get; set; }
            public string DragDropTargetEventId { get; set; }
        }

        private class EventDragAndDrop
        {
            public string SourceEventId { get; set; }
            public string TargetEventId { get; set; }
        }

        private class EventMenuClick
        {
            public string EventId { get; set; }
            public int? Action { get; set; }
        }

        private class EventId
        {
            public string Id { get; set; }
        }

        private class EventDate
        {
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// A message that cannot be deserialized is ignored. Otherwise the numeric action is cast
        /// without a check, so values outside the listed cases reach the default branch and go to
        /// the generic menu handler together with the action. The event may be null when the id is
        /// missing or unknown.
        /// </summary>
        private void HandleBlazorEvent(BlazorEvent ev)
        {
            var evento = TryGetEventParam<HorarioEvent>(ev);
            if (evento == null)
                return;

            var action = SchedulerAction.Other;
            if (evento.Action.HasValue)
                action = (SchedulerAction)evento.Action.Value;
            var sbe = TryGetEvent(evento.EventId);
            switch (action)
            {
                case SchedulerAction.ClickDetails:
                    _actionToMenuClickDetails?.Invoke(sbe);
                    break;
                case SchedulerAction.ClickEdit:
                    _actionToMenuClickEdit?.Invoke(sbe);
                    break;
                case SchedulerAction.ClickDelete:
                    // Delete goes to its handler only when the inherited CanDeleteEvent approves
                    // the event.
                    if (CanDeleteEvent(sbe))
                        _actionToMenuClickDelete?.Invoke(sbe);
                    break;
                case SchedulerAction.Other:
                    _actionToMenuClickOther?.Invoke(sbe);
                    break;
                case SchedulerAction.Drop:
                    Dropped(evento);
                    break;
                case SchedulerAction.Drag:
                    // Drag messages are ignored; the pair of events arrives with the Drop message.
                    break;
                case SchedulerAction.DragToWindow:
                    _actionToMenuClickDragToWindow?.Invoke(sbe);
                    break;
                case SchedulerAction.WeekChanged:
                    Navigate(evento.Date);
                    break;
                case SchedulerAction.ButtonAdd:
                    _actionToAddButton?.Invoke(evento.Date.Value);
                    break;
                case SchedulerAction.ButtonWeekDelete:
                    // The confirmation is skipped only when the control is read-only and the
                    // week-delete button is hidden.
                    if (_dados.ReadOnly && !_dados.ShowBtnWeekDelete)
                        return;
                    DisplayAskMessageToWeekDelButton();
                    break;
                case SchedulerAction.EventClick:
                    _actionToEventClick?.Invoke(sbe);
                    break;
                case SchedulerAction.EventDoubleClick:
                    _actionToEventDoubleClick?.Invoke(sbe);
                    break;
                case SchedulerAction.ButtonCopySchedule:
                    DisplayAskToCopySchedule();
                    break;
                case SchedulerAction.ButtonEditSchoolTimes:
                    _actionToEditSchoolTimes?.Invoke();
                    break;
                case SchedulerAction.ButtonExtraClick:
                    _actionToExtraClick?.Invoke();
                    break;
                case SchedulerAction.ButtonHEClick:
                    _actionToHEClick?.Invoke();
                    break;
                default:
                    _actionToMenuClick?.Invoke(sbe, action);
                    break;
            }
        }

        /// <summary>
        /// Refuses a week when exactly six of the dates GetWeekDates returns for its Monday fail
        /// DataForaDosLimites. In that case a message names the limit reached, judged by comparing
        /// the requested date with _dataMinima and _dataMaxima. Otherwise the week becomes
        /// FirstDate and the week-changed handler receives the Monday.
        /// </summary>
        private void Navigate(DateTime? date)
        {
            if (!date.HasValue)
                return;
            var monday = GetMonday(date.Value);
            if (MilaLia.Core.Extensions.Dates.GetWeekDates(monday, false).Where(x => DataForaDosLimites(x)).Count() == 6)
            {
                if (date < _dataMinima)
                {
                    DisplayMessage("Atingiu o limite mínimo do horário.");
                }
                else if (date > _dataMaxima)
                {
                    DisplayMessage("Atingiu o limite máximo do horário.");
                }
            }
            else
            {
                _dados.FirstDate = monday;
                _actionToWeekChanged(monday);
            }
        }

        private void Dragged(ScheduleBoxEvent evento)
        {

        }

        /// <summary>
        /// Looks up both the dragged event and the target by id; either can be null when the id is
        /// absent or unknown, and the handler receives them as they are.
        /// </summary>
        private void Dropped(HorarioEvent ev)
        {
            if (!_dados.DragAndDropEnabled)
                return;
            var evento = TryGetEvent(ev.EventId);
            var dropped = TryGetEvent(ev.DragDropTargetEventId);
            _actionToDragDrop?.Invoke(evento, dropped);
        }
        #endregion Blazor Events Actions

        /// <summary>
        /// Returns a new list; adding to it or removing from it does not change the control's
        /// events.
        /// </summary>
        public List<ScheduleBoxEvent> GetEvents()
        {
            return _events.Values.ToList();
        }

        #region Send To Blazor
        private BlazorContainer blazorContainer;

        public void SetSimpleMode()
        {
            _dados.SimpleMode = true;
        }

        public void SetDados()
        {
            SendToBlazor();
        }

        private void SendToBlazor()
        {
            // Checked before the post, because a successful post overwrites Id.
            var novo = string.IsNullOrWhiteSpace(_dados.Id);
            try
            {
                // Requires Config.GetBlazorURL to return a URL; a null result makes the Trim below
                // throw.
                var manuaisUrl = Config.GetBlazorURL?.Invoke();
                // Rebuilds dates and events into _dados so the serialized body matches the current
                // state.
                SetDadosToSend();
                // Trimming slashes gives one separator whether or not the configured base ends
                // with "/".
                var baseUrl = string.Concat(manuaisUrl.Trim('/'), "/api/notifiers/horario/");
                var resource = "setdados";
                var request = new RestRequest(resource, Method.POST);
                request.AddHeader("X-Api-Key", Config.GetHorarioApiKey?.Invoke());
                request.AddParameter("application/json", JsonConvert.SerializeObject(_dados), ParameterType.RequestBody);
                IRestResponse response = new RestClient(baseUrl).Execute(request);
                // Any other status leaves Id and the container unchanged, with no error raised.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The response body becomes the Id, which later posts send back inside _dados.
                    _dados.Id = response.Content;
                    if (novo)
                    {
                        // The receiver page is loaded only once; later posts only update the data
                        // for the same Id.
                        var url = string.Format("{0}/horarioreceiver?Id={1}", manuaisUrl.Trim('/'), _dados.Id);
                        blazorContainer.Populate(url);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces Eventos on every call. Only visible menu items are sent; an item with no Tag is
        /// sent as Other, and any other Tag is cast to int. Colors go through
        /// ColorTranslator.ToHtml: Color.Red gives "Red", and Color.FromArgb(255, 0, 0) gives
        /// "#FF0000".
        /// </summary>
        private void SetDadosToSend()
        {
            _dados.MinDate = _dataMinima.Date;
            _dados.MaxDate = _dataMaxima.Date;
            _dados.Eventos = new List<Evento>();
            foreach (var ev in _events)
            {
                var cm = new List<ContextMenuItem>();
                if (ev.Value.ContextMenu != null)
                {
                    foreach (MenuItem mi in ev.Value.ContextMenu.MenuItems)
                    {
                        if (mi.Visible)
                        {
                            var action = mi.Tag == null ? (int)SchedulerAction.Other : (int)mi.Tag;
                            cm.Add(new ContextMenuItem()
                            {
                                Descricao = mi.Text,
                                Accao = action,
                                Ordem = mi.Index
                            });
                        }
                    }
                }
                var evento = new Evento()
                {
                    Id = ev.Key,
                    Descricao = ev.Value.Subject,
                    Start = ev.Value.Start,
                    End = ev.Value.End,
                    Color = ColorTranslator.ToHtml(ev.Value.BackgroundColor),
                    ContextMenu = cm
                };
                _dados.Eventos.Add(evento);
            }
        }

        private ScheduleBoxEvent TryGetEvent(string id)
        {
            // Returns null for a null id or an id that is not present, so callers never hit a
            // missing-key exception.
            if (id == null || !_events.ContainsKey(id))
                return null;
            return _events[id];
        }

        /// <summary>
        /// Any deserialization failure yields default(T), which is null for the message classes, so
        /// HandleBlazorEvent drops the message.
        /// </summary>
        private T TryGetEventParam<T>(BlazorEvent ev)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(ev.Message);
            }
            catch
            {
                return default(T);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the container docked to the top and registers the Load handler that disables drag
        /// and drop.
        /// </summary>
        private void InitializeComponent()
        {
            blazorContainer = new BlazorContainer();
            SuspendLayout();
            blazorContainer.Dock = DockStyle.Top;
            blazorContainer.Location = new Point(0, 28);
            blazorContainer.Name = "blazorContainer";
            blazorContainer.Size = new Size(740, 404);
            blazorContainer.TabIndex = 1;
            blazorContainer.Text = "BlazorContainer";
            Controls.Add(blazorContainer);
            Size = new Size(1065, 673);
            Load += new EventHandler(BlazorHorarioControl_Load);
            ResumeLayout(false);
        }
    }
}
