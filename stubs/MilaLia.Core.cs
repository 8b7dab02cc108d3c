/*
 * Stand-in for the MilaLia.Core framework that hosts this library: the base controls and forms,
 * the application items, the date helpers and the scheduler interface with its event type. Only
 * the members this project calls; the scheduler's base logic is in SchedulerManagerBase.cs and
 * the classic scheduler's stand-in in ScheduleManager.cs.
 */
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web.Components;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MilaLia.Core.Shared
{
    /// <summary>The applications of the suite; the library sends their number.</summary>
    public enum AppItem
    {
        Dashboard = 1,
        Horarios = 2,
        Alunos = 3
    }
}

namespace MilaLia.Core.Extensions
{
    public static class Dates
    {
        /// <summary>The dates from the given Monday to Saturday, or to Sunday when asked.</summary>
        public static IEnumerable<DateTime> GetWeekDates(DateTime monday, bool includeSunday)
        {
            return Enumerable.Range(0, includeSunday ? 7 : 6).Select(d => monday.Date.AddDays(d));
        }
    }
}

namespace MilaLia.Core.Web
{
    public class UserControlBase : UserControl
    {
    }

    public class FormBase : Form
    {
    }

    public interface IScheduleManager
    {
        Func<ScheduleBoxEvent, bool> OnCanDeleteEvent { get; set; }
        Action<string> OnDisplayMessage { get; set; }
        Action<string, string, string, Action, string, Action> OnDisplayAskMessageWithTwoAnswers { get; set; }
        Action<DateTime> OnChooseDateToNavigateTo { get; set; }
        Action OnDisplayAskMessageToWeekDelButton { get; set; }
        Action OnDisplayAskToCopySchedule { get; set; }

        ScheduleBoxEvent AddEvent(string strSubject, DateTime objStart, DateTime objEnd, object objTag = null, ContextMenu objCMenu = null);
        void AllowDragDrop(bool allow, bool autoChangeEvent = false, Action<ScheduleBoxEvent, ScheduleBoxEvent> action = null);
        bool CanDeleteEvent(ScheduleBoxEvent evento);
        void CleanEvents();
        bool DataForaDosLimites(DateTime data);
        void TrySetChoosenData(DateTime date);
        List<ScheduleBoxEvent> GetEvents();
        DateTime GetMonday();
        DateTime GetSaturday();
        void GoToWorkStartHour();
        void RemoveContextMenu(ScheduleBoxEvent evento);
        void SetButtonTemposVisibilityTo(bool visibleValue);
        void SetButtonWeekDeleteVisibilityTo(bool visibleValue);
        void SetCustomTemplate(string buttonDateSelect, string buttonAddEvent, string buttonWeekDel, string buttonWeekBefore, string buttonWeekAfter, string buttonCopy, string buttonTimes);
        void SetDados();
        void SetDataFinal(DateTime fim);
        void SetDataInicial(DateTime inicio);
        void SetEventBackgroundColor(ScheduleBoxEvent evento, Color color);
        void SetHandlerToAddButton(Action<DateTime> action);
        void SetHandlerToCopyAlternateWeeks(Action action);
        void SetHandlerToCopyWeeks(Action action);
        void SetHandlerToDragToWindow(Action<ScheduleBoxEvent> action);
        void SetHandlerToEditSchoolTimes(Action action);
        void SetHandlerToEventClick(Action<ScheduleBoxEvent> action);
        void SetHandlerToEventDoubleClick(Action<ScheduleBoxEvent> action);
        void SetHandlerToExtraClick(Action action);
        void SetHandlerToHorasExtraClick(Action action);
        void SetHandlerToMenuClick(Action<ScheduleBoxEvent> action);
        void SetHandlerToMenuClickDelete(Action<ScheduleBoxEvent> action);
        void SetHandlerToMenuClickDetails(Action<ScheduleBoxEvent> action);
        void SetHandlerToMenuClickEdit(Action<ScheduleBoxEvent> action);
        void SetHandlerWeekChanged(Action<DateTime> action);
        void SetHandlerToMenuClickCustom(Action<ScheduleBoxEvent, SchedulerManagerBase.SchedulerAction> action);
        void SetIconsToContextMenuItems(AssemblyResourceHandle edit, AssemblyResourceHandle del, AssemblyResourceHandle detail, AssemblyResourceHandle from, AssemblyResourceHandle to);
        void SetMonday(DateTime value, bool yyyy = true);
        void SetReadOnly(bool allowEventDoubleClick = false);
        void SetSimpleMode();
        void SetTurma(string turma);
        void SetWorkHours(int startWorkHour, int endWorkHour);
    }
}

namespace MilaLia.Core.Web.Components
{
    /// <summary>One event of a timetable.</summary>
    public class ScheduleBoxEvent
    {
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public object Tag { get; set; }
        public ContextMenu ContextMenu { get; set; }
        public Color BackgroundColor { get; set; }
    }
}
