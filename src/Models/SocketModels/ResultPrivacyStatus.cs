/*
 * Reply with four on/off flags under data. The C# names are shorter than the JSON keys, for
 * example Gamer reads gamer_mode and Web reads web_access, and any flag absent from the JSON stays
 * false.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ResultPrivacyStatus : ResultPacket
    {
        [JsonPropertyName("data")]
        public PrivacyItemStatus Data { get; set; }

    }
    public class PrivacyItemStatus
    {
        [JsonPropertyName("gamer_mode")]
        public bool Gamer { get; set; }
        [JsonPropertyName("realtime")]
        public bool RealTime { get; set; }
        [JsonPropertyName("email_protection")]
        public bool Email { get; set; }
        [JsonPropertyName("web_access")]
        public bool Web { get; set; }

    }
}
