/*
 * Reply to get-about: the result status from ResultPacket plus AboutData, whose three strings
 * AboutViewModel copies into its own properties.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ResultAbout: ResultPacket
    {
        [JsonPropertyName("data")]
        public AboutData Data { get; set; }
    }
    public class AboutData
    {
        public string Current { get; set; }
        public string Cloud { get; set; }
        public string Installer { get; set;}

    }
}
