/*
 * Returns fresh System.Text.Json options using camelCase property names; each call builds a new
 * instance.
 */
using System.Text.Json;

namespace DalveTro.Models
{
    public static class MyJsonUtils
    {
        public static JsonSerializerOptions JsonOptions()
        {
            return new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase, };
        }
    }
}
