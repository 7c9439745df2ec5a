/*
 * License replies: the trial reply carries a DataLicense, and the full reply a DataLicenseRes,
 * whose expire_date setter also fills ExpirationTime while the JSON is read. ResultLicenseStep1
 * sets its type to license-step1 in the constructor, and a type in received JSON replaces it.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class ResultLicenseTrial: ResultPacket
    {
        [JsonPropertyName("data")]
        public DataLicense Data { get; set; }
    }
    public class ResultLicense : ResultPacket
    {
        [JsonPropertyName("data")]
        public DataLicenseRes Data { get; set; }
    }
    public class ResultLicenseStep1: ResultPacket 
    {
        public DataLicenseStep1 Data { get; set; }
        public ResultLicenseStep1()
        {
            Type = "license-step1";
        }
    }

    public class DataLicenseStep1
    {
        [JsonPropertyName("status_code")]

        public int StatusCode { get; set; }
        public string Status { get; set; }
    }
}
