/*
 * Json.NET contracts that BlazorHorarioControl posts to the page: DadosHorario carries the whole
 * view state, with one Evento per event and one ContextMenuItem per visible menu item.
 */
using System;
using System.Collections.Generic;

namespace galnevex.Blazor.Gizmox.Horario
{
    public class BlazorHorarioModels
    {
        public class DadosHorario
        {
            public string Id { get; set; }
            /// <summary>
            /// The 8–22 hours apply until SetWorkHours changes them.
            /// </summary>
            public int WorkStartHour { get; set; } = 8;
            public int WorkEndHour { get; set; } = 22;
            public DateTime FirstDate { get; set; }
            public bool ReadOnly { get; set; }
            public bool ReadOnlyAllowDoubleClick { get; set; }
            public bool ShowBtnTempos { get; set; } = true;
            public bool ShowBtnWeekDelete { get; set; } = true;
            public string Descricao { get; set; }
            public bool SimpleMode { get; set; }
            /// <summary>
            /// Each send overwrites both limit dates from the control's minimum and maximum, so
            /// today's date applies only before that.
            /// </summary>
            public DateTime MaxDate { get; set; } = DateTime.Today.Date;
            public DateTime MinDate { get; set; } = DateTime.Today.Date;
            public bool ShowBtnExtra { get; set; }
            public bool ShowBtnHorasExtra { get; set; }
            public bool DragAndDropEnabled { get; set; }
            public bool AutoChangeEvent { get; set; }
            public List<Evento> Eventos { get; set; } = new List<Evento>();
        }

        public class Evento
        {
            /// <summary>
            /// Dictionary key of the event, returned by the page in its messages.
            /// </summary>
            public string Id { get; set; }

            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public string Descricao { get; set; }
            public string Color { get; set; }
            public List<ContextMenuItem> ContextMenu { get; set; }
        }

        public class ContextMenuItem
        {
            public int Ordem { get; set; }
            public string Descricao { get; set; }
            /// <summary>
            /// A SchedulerAction value stored as an int.
            /// </summary>
            public int Accao { get; set; }
        }
    }
}
