/*
 * Reply with a result status and one integer read from data.interval_time, which reads as 0 when
 * missing.
 */
using System.Text.Json;
using System.Text.Json.Serialization;


namespace DalveTro.Models.SocketModels
{
    public class ResultUpdateSettings : ResultPacket
    {
        [JsonPropertyName("data")]
        public UpdateSeetingsItems Data { get; set; }

    }
    public class UpdateSeetingsItems
    {
        [JsonPropertyName("interval_time")]
        public int IntervalTime { get; set; }
    }
}
