/*
 * Security report request, with type get-security-report and null Data, and its reply carrying
 * three integer counts for applications, emails and webpages. Each count is 0 if absent from the
 * JSON.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetSecurityReport: ParentPacket
    {
        public object Data { get; set; }

        public GetSecurityReport()
        {
            Type = "get-security-report";
        }    
    }
    public class ResultSecurityReport: ResultPacket
    {
        [JsonPropertyName("data")]
        public SecurityReportData Data { get; set; }

    }
    public class SecurityReportData
    {
        public int Applications { get; set; }
        public int Emails { get; set; }
        public int Webpages { get; set; }
    }
}
