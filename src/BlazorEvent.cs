/*
 * Holds one event from an embedded page as a name and a JSON message; GetMessageObject parses the
 * message into T, or returns default when the name differs or parsing fails.
 */
using Newtonsoft.Json;
using System;

namespace galnevex.Blazor.Gizmox
{
    public class BlazorEvent
    {
        public string Name { get; set; }
        public string Message { get; set; }

        public T GetMessageObject<T>(string eventName)
        {
            if (!Name.Equals(eventName))
                return default(T);

            try
            {
                return JsonConvert.DeserializeObject<T>(Message);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
