/*
 * Static settings that callers assign and read: a delegate returning the Blazor base URL, a
 * delegate returning the schedule API key, and a flag that picks the Blazor schedule form.
 */
using System;

namespace galnevex.Blazor.Gizmox
{
    /// <summary>
    /// Both delegates are null until assigned, so invoking one before then throws
    /// NullReferenceException.
    /// </summary>
    public static class Config
    {

        /// <summary>
        /// Irá ser usado no Form de horários para o dashboard.
        /// Como podiam estar em implantações Blazor e ASPX na mesma área foi necessário criar as Configs especificas.
        /// </summary>
        public static Func<string> GetBlazorURL { get; set; }

        /// <summary>
        /// Irá ser usado no Form de horários para o dashboard.
        /// Como podiam estar em implantações Blazor e ASPX na mesma área foi necessário criar as Configs especificas.
        /// </summary>
        public static Func<string> GetHorarioApiKey { get; set; }

        /// <summary>
        /// Irá ser usado no Form de horários para indicar se é Blazor ou não.
        /// Como podiam estar em implantações Blazor e ASPX na mesma área foi necessário criar as Configs especificas.
        /// </summary>
        public static bool HorarioBlazor { get; set; }

    }
}
