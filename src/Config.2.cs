using System;

namespace galnevex.Blazor.Gizmox
{
    /// <summary>
    /// Delegates set by the host. The timetable invokes them again on every send, so later changes
    /// take effect on the next SetDados.
    /// </summary>
    public static class Config
    {
        public static Func<string> GetBlazorURL { get; set; }
        public static Func<string> GetHorarioApiKey { get; set; }
        public static bool HorarioBlazor { get; set; }
    }
}
