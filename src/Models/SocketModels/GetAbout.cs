/*
 * Request packet with type get-about. Data is left null, and because it has no JsonPropertyName,
 * its JSON name follows the serializer options.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetAbout: ParentPacket
    {
        public object Data { get; set; }

        public GetAbout()
        {
            Type = "get-about";
        }
    }
}
