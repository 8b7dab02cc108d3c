/*
 * Stand-in for the MilaLia.Core framework's scheduler base class: the page actions, the date
 * limits, the handlers a host sets and the messages and questions shown through the host's
 * OnDisplayMessage and OnDisplayAskMessageWithTwoAnswers.
 */
using Gizmox.WebGUI.Forms;
using MilaLia.Core.Web.Components;
using System;

namespace MilaLia.Core.Web
{
    public class SchedulerManagerBase : UserControlBase
    {
        /// <summary>What a timetable page reports; the page sends the number of each value.</summary>
        public enum SchedulerAction
        {
            ClickDetails,
            ClickEdit,
            ClickDelete,
            Other,
            Drop,
            Drag,
            DragToWindow,
            WeekChanged,
            ButtonAdd,
            ButtonWeekDelete,
            EventClick,
            EventDoubleClick,
            ButtonCopySchedule,
            ButtonEditSchoolTimes,
            ButtonExtraClick,
            ButtonHEClick
        }

        protected DateTime _dataMinima = DateTime.MinValue;
        protected DateTime _dataMaxima = DateTime.MaxValue;
        protected ContextMenu _customContextMenu;

        protected Action<ScheduleBoxEvent, ScheduleBoxEvent> _actionToDragDrop;
        protected Action<ScheduleBoxEvent, SchedulerAction> _actionToMenuClick;
        protected Action<ScheduleBoxEvent> _actionToMenuClickDetails;
        protected Action<ScheduleBoxEvent> _actionToMenuClickEdit;
        protected Action<ScheduleBoxEvent> _actionToMenuClickDelete;
        protected Action<ScheduleBoxEvent> _actionToMenuClickOther;
        protected Action<ScheduleBoxEvent> _actionToMenuClickDragToWindow;
        protected Action<ScheduleBoxEvent> _actionToEventClick;
        protected Action<ScheduleBoxEvent> _actionToEventDoubleClick;
        protected Action<DateTime> _actionToAddButton;
        protected Action<DateTime> _actionToWeekChanged;
        protected Action _actionToEditSchoolTimes;
        protected Action _actionToExtraClick;
        protected Action _actionToCopyWeeks;
        protected Action _actionToCopyAlternateWeeks;

        public Func<ScheduleBoxEvent, bool> OnCanDeleteEvent { get; set; }
        public Action<string> OnDisplayMessage { get; set; }
        /// <summary>Title, question, first answer and its action, second answer and its action.</summary>
        public Action<string, string, string, Action, string, Action> OnDisplayAskMessageWithTwoAnswers { get; set; }
        public Action<DateTime> OnChooseDateToNavigateTo { get; set; }
        /// <summary>Runs when the user confirms the week delete.</summary>
        public Action OnDisplayAskMessageToWeekDelButton { get; set; }
        /// <summary>Runs when the user confirms the schedule copy.</summary>
        public Action OnDisplayAskToCopySchedule { get; set; }

        /// <summary>The Monday of the date's week; a Sunday belongs to the week before.</summary>
        public DateTime GetMonday(DateTime date)
        {
            return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
        }

        public DateTime GetSaturday()
        {
            return ((IScheduleManager)this).GetMonday().AddDays(5);
        }

        public void SetDataInicial(DateTime inicio)
        {
            _dataMinima = inicio;
        }

        public void SetDataFinal(DateTime fim)
        {
            _dataMaxima = fim;
        }

        public bool DataForaDosLimites(DateTime data)
        {
            return data.Date < _dataMinima.Date || data.Date > _dataMaxima.Date;
        }

        /// <summary>An event may be deleted unless the host's OnCanDeleteEvent says no.</summary>
        public bool CanDeleteEvent(ScheduleBoxEvent evento)
        {
            return OnCanDeleteEvent?.Invoke(evento) ?? true;
        }

        public void TrySetChoosenData(DateTime date)
        {
            if (!DataForaDosLimites(date))
                OnChooseDateToNavigateTo?.Invoke(date);
        }

        protected void DisplayMessage(string message)
        {
            OnDisplayMessage?.Invoke(message);
        }

        protected void DisplayAskMessageToWeekDelButton()
        {
            OnDisplayAskMessageWithTwoAnswers?.Invoke("Eliminar semana", "Deseja eliminar todos os eventos desta semana?", "Sim", OnDisplayAskMessageToWeekDelButton, "Não", null);
        }

        protected void DisplayAskToCopySchedule()
        {
            OnDisplayAskMessageWithTwoAnswers?.Invoke("Copiar horário", "Deseja copiar o horário desta semana?", "Sim", OnDisplayAskToCopySchedule, "Não", null);
        }

        public void SetHandlerToAddButton(Action<DateTime> action) { _actionToAddButton = action; }
        public void SetHandlerToCopyAlternateWeeks(Action action) { _actionToCopyAlternateWeeks = action; }
        public void SetHandlerToCopyWeeks(Action action) { _actionToCopyWeeks = action; }
        public void SetHandlerToDragToWindow(Action<ScheduleBoxEvent> action) { _actionToMenuClickDragToWindow = action; }
        public void SetHandlerToEditSchoolTimes(Action action) { _actionToEditSchoolTimes = action; }
        public void SetHandlerToEventClick(Action<ScheduleBoxEvent> action) { _actionToEventClick = action; }
        public void SetHandlerToEventDoubleClick(Action<ScheduleBoxEvent> action) { _actionToEventDoubleClick = action; }
        public void SetHandlerToMenuClick(Action<ScheduleBoxEvent> action) { _actionToMenuClickOther = action; }
        public void SetHandlerToMenuClickDelete(Action<ScheduleBoxEvent> action) { _actionToMenuClickDelete = action; }
        public void SetHandlerToMenuClickDetails(Action<ScheduleBoxEvent> action) { _actionToMenuClickDetails = action; }
        public void SetHandlerToMenuClickEdit(Action<ScheduleBoxEvent> action) { _actionToMenuClickEdit = action; }
        public void SetHandlerWeekChanged(Action<DateTime> action) { _actionToWeekChanged = action; }
        public void SetHandlerToMenuClickCustom(Action<ScheduleBoxEvent, SchedulerAction> action) { _actionToMenuClick = action; }

        /// <summary>The base scheduler has no overtime button.</summary>
        public virtual void SetHandlerToHorasExtraClick(Action action) { }
    }
}
