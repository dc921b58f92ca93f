/*
 * Serializes any object to a JSON string with Json.NET's default settings.
 */
using Newtonsoft.Json;

namespace PriroNia.Data
{
    public static class NewtonJsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
