/*
 * Reply carrying a result status and one integer mode read from data.mode. A missing mode reads as
 * 0.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ResultGetMode: ResultPacket
    {
        [JsonPropertyName("data")]
        public GetMode Data { get; set; }
    }

    public class GetMode 
    {
        [JsonPropertyName("mode")]
        public int Mode { get; set; }
    }
}
