/*
 * Pairs the get-initialize-information request, whose Data stays null, with the reply shape
 * InitializeInformation. No code sets the reply's Type, so it comes from the received JSON.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetInitializeInformation : ParentPacket
    {
        [JsonPropertyName("data")]
        public object Data { get; set; }

        public GetInitializeInformation()
        {
            Type = "get-initialize-information";
        }

    }
    public class InitializeInformation : ParentPacket
    {
        [JsonPropertyName("data")]
        public InitializeInformationDetail Data { get; set; }
    }
    /// <summary>
    /// None of these members has JsonPropertyName, so their JSON names follow the serializer
    /// options. A member missing from the reply stays 0 or false.
    /// </summary>
    public class InitializeInformationDetail
    {
        public double LastScanStartTime { get; set; }
        public double LastSuccessfulUpdateTime { get; set; }
        public double DetectionEngine { get; set; }
        public double DetectionOccurred { get; set; }
        public double ExpireDate { get; set; }
        public double LastCheckForUpdate { get; set; }

        public bool IsActive { get; set; }
        public bool TrialUsed { get; set; }
    }
}
