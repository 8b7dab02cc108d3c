/*
 * Chooses a scheduler implementation once, when the control is built, and docks it inside this
 * control: the Blazor-based control when Config.HorarioBlazor is set, the classic ScheduleManager
 * otherwise. Every public method then forwards to that instance through IScheduleManager, so
 * callers configure both kinds the same way. Later changes to the setting do not affect an
 * existing wrapper. For the Blazor kind, setters and handler registrations reach the page only
 * through SetDados.
 */
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web;
using MilaLia.Core.Web.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace galnevex.Blazor.Gizmox.Horario
{
    public class HorarioControlWrapper : UserControlBase
    {
        /// <summary>
        /// Fixed at construction; all calls below depend on it being set.
        /// </summary>
        private IScheduleManager _control;
        private IContainer components;

        public HorarioControlWrapper()
        {
            InitializeComponent();
            SuspendLayout();
            _control = GetControl();
            // Both implementations must derive from UserControl; any other IScheduleManager makes
            // this cast throw InvalidCastException.
            var holder = (UserControl)_control;
            holder.Dock = DockStyle.Top;
            Controls.Add(holder);
            holder.BringToFront();
            ResumeLayout();
        }

        private IScheduleManager GetControl()
        {
            if (Config.HorarioBlazor)
                return new BlazorHorarioControl();
            else
                return new ScheduleManager();
        }

        /// <summary>
        /// For the Blazor kind, the end is stored one second earlier and the event appears only
        /// after the next SetDados.
        /// </summary>
        public ScheduleBoxEvent AddEvent(string strSubject, DateTime objStart, DateTime objEnd, object objTag = null, ContextMenu objCMenu = null)
        {
            return _control.AddEvent(strSubject, objStart, objEnd, objTag, objCMenu);
        }

        /// <summary>
        /// For the Blazor kind, a call made before the inner control loads is overwritten by its
        /// Load handler.
        /// </summary>
        public void AllowDragDrop(bool allow, bool autoChangeEvent = false, Action<ScheduleBoxEvent, ScheduleBoxEvent> action = null)
        {
            _control.AllowDragDrop(allow, autoChangeEvent, action);
        }

        public bool CanDeleteEvent(ScheduleBoxEvent evento)
        {
            return _control.CanDeleteEvent(evento);
        }

        public void CleanEvents()
        {
            _control.CleanEvents();
        }

        public bool DataForaDosLimites(DateTime data)
        {
            return _control.DataForaDosLimites(data);
        }

        public void TrySetChoosenData(DateTime date)
        {
            _control.TrySetChoosenData(date);
        }

        public List<ScheduleBoxEvent> GetEvents()
        {
            return _control.GetEvents();
        }

        public DateTime GetMonday()
        {
            return _control.GetMonday();
        }

        public DateTime GetSaturday()
        {
            return _control.GetSaturday();
        }

        public void GoToWorkStartHour()
        {
            _control.GoToWorkStartHour();
        }

        public void RemoveContextMenu(ScheduleBoxEvent evento)
        {
            _control.RemoveContextMenu(evento);
        }

        public void SetButtonTemposVisibilityTo(bool visibleValue)
        {
            _control.SetButtonTemposVisibilityTo(visibleValue);
        }

        public void SetButtonWeekDeleteVisibilityTo(bool visibleValue)
        {
            _control.SetButtonWeekDeleteVisibilityTo(visibleValue);
        }

        public void SetCustomTemplate(string buttonDateSelect, string buttonAddEvent, string buttonWeekDel, string buttonWeekBefore, string buttonWeekAfter, string buttonCopy, string buttonTimes)
        {
            _control.SetCustomTemplate(buttonDateSelect, buttonAddEvent, buttonWeekDel, buttonWeekBefore, buttonWeekAfter, buttonCopy, buttonTimes);
        }

        /// <summary>
        /// For the Blazor kind, this call posts the accumulated state; the first successful post
        /// also loads the page.
        /// </summary>
        public void SetDados()
        {
            _control.SetDados();
        }

        public void SetDataFinal(DateTime fim)
        {
            _control.SetDataFinal(fim);
        }

        public void SetDataInicial(DateTime inicio)
        {
            _control.SetDataInicial(inicio);
        }

        public void SetEventBackgroundColor(ScheduleBoxEvent evento, Color color)
        {
            _control.SetEventBackgroundColor(evento, color);
        }

        public void OnCanDeleteEvent(Func<ScheduleBoxEvent, bool> action)
        {
            // Assigns the callback directly, replacing any earlier one.
            _control.OnCanDeleteEvent = action;
        }

        public void OnDisplayMessage(Action<string> action)
        {
            _control.OnDisplayMessage = action;
        }

        public void OnDisplayAskMessageWithTwoAnswers(Action<string, string, string, Action, string, Action> action)
        {
            _control.OnDisplayAskMessageWithTwoAnswers = action;
        }

        public void OnChooseDateToNavigateTo(Action<DateTime> action)
        {
            _control.OnChooseDateToNavigateTo = action;
        }

        public void OnDisplayAskMessageToWeekDelButton(Action action)
        {
            _control.OnDisplayAskMessageToWeekDelButton = action;
        }

        public void OnDisplayAskToCopySchedule(Action action)
        {
            _control.OnDisplayAskToCopySchedule = action;
        }

        public void SetHandlerToAddButton(Action<DateTime> action)
        {
            _control.SetHandlerToAddButton(action);
        }

        public void SetHandlerToCopyAlternateWeeks(Action action)
        {
            _control.SetHandlerToCopyAlternateWeeks(action);
        }

        public void SetHandlerToCopyWeeks(Action action)
        {
            _control.SetHandlerToCopyWeeks(action);
        }

        public void SetHandlerToDragToWindow(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToDragToWindow(action);
        }

        public void SetHandlerToEditSchoolTimes(Action action)
        {
            _control.SetHandlerToEditSchoolTimes(action);
        }

        public void SetHandlerToEventClick(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToEventClick(action);
        }

        public void SetHandlerToEventDoubleClick(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToEventDoubleClick(action);
        }

        public void SetHandlerToExtraClick(Action action)
        {
            _control.SetHandlerToExtraClick(action);
        }

        /// <summary>
        /// Forwards to SetHandlerToHorasExtraClick; for the Blazor kind a null action hides the
        /// button.
        /// </summary>
        public void SetHandlerToHEClick(Action action)
        {
            _control.SetHandlerToHorasExtraClick(action);
        }

        public void SetHandlerToMenuClick(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToMenuClick(action);
        }

        public void SetHandlerToMenuClickDelete(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToMenuClickDelete(action);
        }

        public void SetHandlerToMenuClickDetails(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToMenuClickDetails(action);
        }

        public void SetHandlerToMenuClickEdit(Action<ScheduleBoxEvent> action)
        {
            _control.SetHandlerToMenuClickEdit(action);
        }

        public void SetHandlerWeekChanged(Action<DateTime> action)
        {
            _control.SetHandlerWeekChanged(action);
        }

        /// <summary>
        /// The handler receives the event together with the action for messages that match no
        /// specific case in the Blazor kind.
        /// </summary>
        public void SetHandlerToMenuClickCustom(Action<ScheduleBoxEvent, SchedulerManagerBase.SchedulerAction> action)
        {
            _control.SetHandlerToMenuClickCustom(action);
        }

        public void SetIconsToContextMenuItems(AssemblyResourceHandle edit, AssemblyResourceHandle del, AssemblyResourceHandle detail, AssemblyResourceHandle from, AssemblyResourceHandle to)
        {
            _control.SetIconsToContextMenuItems(edit, del, detail, from, to);
        }

        public void SetMonday(DateTime value, bool yyyy = true)
        {
            _control.SetMonday(value, yyyy);
        }

        /// <summary>
        /// For the Blazor kind, call this before adding events, because events added afterwards
        /// without a menu get none.
        /// </summary>
        public void SetReadOnly(bool allowEventDoubleClick = false)
        {
            _control.SetReadOnly(allowEventDoubleClick);
        }

        public void SetSimpleMode()
        {
            _control.SetSimpleMode();
        }

        public void SetTurma(string turma)
        {
            _control.SetTurma(turma);
        }

        public void SetWorkHours(int startWorkHour, int endWorkHour)
        {
            _control.SetWorkHours(startWorkHour, endWorkHour);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the wrapper's size; the inner control is added in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Size = new Size(1065, 673);
            ResumeLayout(false);
        }
    }
}
