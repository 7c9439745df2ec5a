/*
 * Base of every packet class here, holding the type string written as type, which each request
 * constructor fills in.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ParentPacket
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }
    }
}
