/*
 * Reply listing quarantined files. It derives from ParentPacket rather than ResultPacket, so it
 * has no res status. Files stays null if the JSON has no such member, and only QuarantineName is
 * mapped to a snake_case key.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
namespace DalveTro.Models.SocketModels
{
    public class ResultQuarantine: ParentPacket
    {
        [JsonPropertyName("data")]
        public QuarantineFiles Data { get; set; }
    }
    public class QuarantineFiles
    {
        public QuarantineFile[] Files { get; set; }
    }
    public class QuarantineFile
    {
        public string Source { get; set; }
        [JsonPropertyName("quarantine_name")]
        public string QuarantineName { get; set; }
        public string Reason { get; set; }
        public long Size { get; set; }
        public long Date { get; set; }
    }
}
