/*
 * Plain stand-in for the MilaLia.Core framework's classic scheduler, drawn by the framework
 * itself: it keeps the week and the events it is given, and draws nothing.
 */
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web.Components;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MilaLia.Core.Web
{
    public class ScheduleManager : SchedulerManagerBase, IScheduleManager
    {
        private readonly List<ScheduleBoxEvent> _events = new List<ScheduleBoxEvent>();
        private DateTime _monday;

        public ScheduleBoxEvent AddEvent(string strSubject, DateTime objStart, DateTime objEnd, object objTag = null, ContextMenu objCMenu = null)
        {
            var evento = new ScheduleBoxEvent() { Subject = strSubject, Start = objStart, End = objEnd, Tag = objTag, ContextMenu = objCMenu };
            _events.Add(evento);
            return evento;
        }

        public void AllowDragDrop(bool allow, bool autoChangeEvent = false, Action<ScheduleBoxEvent, ScheduleBoxEvent> action = null) { _actionToDragDrop = action; }
        public void CleanEvents() { _events.Clear(); }
        public List<ScheduleBoxEvent> GetEvents() { return new List<ScheduleBoxEvent>(_events); }
        public DateTime GetMonday() { return _monday; }
        public void SetMonday(DateTime value, bool yyyy = true) { _monday = GetMonday(value); }
        public void RemoveContextMenu(ScheduleBoxEvent evento) { evento.ContextMenu = null; }
        public void SetEventBackgroundColor(ScheduleBoxEvent evento, Color color) { evento.BackgroundColor = color; }
        public void SetHandlerToExtraClick(Action action) { _actionToExtraClick = action; }
        public void GoToWorkStartHour() { }
        public void SetButtonTemposVisibilityTo(bool visibleValue) { }
        public void SetButtonWeekDeleteVisibilityTo(bool visibleValue) { }
        public void SetCustomTemplate(string buttonDateSelect, string buttonAddEvent, string buttonWeekDel, string buttonWeekBefore, string buttonWeekAfter, string buttonCopy, string buttonTimes) { }
        public void SetDados() { }
        public void SetIconsToContextMenuItems(AssemblyResourceHandle edit, AssemblyResourceHandle del, AssemblyResourceHandle detail, AssemblyResourceHandle from, AssemblyResourceHandle to) { }
        public void SetReadOnly(bool allowEventDoubleClick = false) { }
        public void SetSimpleMode() { }
        public void SetTurma(string turma) { }
        public void SetWorkHours(int startWorkHour, int endWorkHour) { }
    }
}
