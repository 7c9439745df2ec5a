/*
 * Base for replies that add a res object to the type. Message comes from msg, while Code has no
 * JsonPropertyName, so its name follows the serializer options.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ResultPacket: ParentPacket
    {
        [JsonPropertyName("res")]
        public Result Result { get; set; }
           
    }

    public class Result
    {
        public int Code { get; set; }
        [JsonPropertyName("msg")]
        public string Message { get; set; }
    }
}
