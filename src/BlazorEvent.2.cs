namespace galnevex.Blazor.Gizmox
{
    /// <summary>
    /// Payload shape deserialized from the "message" field of events raised by the embedded page.
    /// </summary>
    public class BlazorEvent
    {
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
