/*
 * Three outgoing license packets: get-license-information with null Data, license-trial carrying a
 * DataLicenseTrial form, and license-step2 carrying a DataLicense. The caller sets the data
 * objects, and their JsonIgnore members, such as ConfirmEmail, are not written.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetLicense: ParentPacket
    {
        [JsonPropertyName("data")]
        public object Data { get; set; }

        public GetLicense()
        {
            Type = "get-license-information";
        }
    }
    public class LicenseTrial : ParentPacket
    {
        [JsonPropertyName("data")]
        public DataLicenseTrial Data { get; set; }
        public LicenseTrial()
        {
            Type = "license-trial";
        }
    }
    public class License : ParentPacket
    {
        [JsonPropertyName("data")]
        public DataLicense Data { get; set; }

        public License()
        {
            Type = "license-step2";
        }
    }
}
