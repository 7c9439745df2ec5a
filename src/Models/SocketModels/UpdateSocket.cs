/*
 * Database update packets. GetUpdate and StopUpdateDb send only a type with null Data.
 * UpdateProgress, UpdateDoStart and UpdateDoFinish are received and wrap a percent, a start time
 * or a success flag read from was_success.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetUpdate : ParentPacket
    {
        [JsonPropertyName("data")]
        public object Data { get; set; }

        public GetUpdate()
        {
            Type = "update-db";
        }
    }
    public class StopUpdateDb: ParentPacket
    {
        [JsonPropertyName("data")]
        public object Data { get; set; }

        public StopUpdateDb()
        {
            Type = "stop-update-db";
        }
    }
    public class UpdateProgress : ParentPacket
    {
        [JsonPropertyName("data")]
        public UpdatePercent Data { get; set; }
    }

    public class UpdateDoStart : ParentPacket
    {
        [JsonPropertyName("data")]
        public UpdateStart Data { get; set; }
    }
    public class UpdateDoFinish : ParentPacket
    {
        [JsonPropertyName("data")]
        public UpdateDoFinishData Data { get; set; }
    }
    
    public class UpdateDoFinishData
    {
        [JsonPropertyName("was_success")]

        public bool Success { get; set; }
    }
    /// <summary>
    /// UpdatePercent and UpdateStart derive from ParentPacket, so the nested data object can also
    /// carry its own type.
    /// </summary>
    public class UpdatePercent: ParentPacket
    {
        public int Percent { get; set; }
    }

    public class UpdateStart: ParentPacket 
    {
        public decimal Time { get; set; }
    }

    public class UpdateFinish: UpdateStart
    {
        /// <summary>
        /// This long Time hides the decimal Time of UpdateStart, so code holding an UpdateFinish
        /// reference reads the long one.
        /// </summary>
        public long Time { get; set; }

        [JsonPropertyName("was_success")]

        public bool Success { get; set; }

    }
}
