/*
 * Quarantine requests: one asks for the quarantine file names with null Data, and the other names
 * a file to add.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class GetQuarantine: ParentPacket
    {
        public object Data { get; set; }

        public GetQuarantine()
        {
            Type = "get-quarantine-files-name";
        }    
    }
    public class QuarantineFileByName : ParentPacket
    {
        public QuarantineFileName Data { get; set; }

        /// <summary>
        /// The constructor creates the QuarantineFileName, so a caller only sets Data.Filename
        /// before sending.
        /// </summary>
        public QuarantineFileByName()
        {
            Type = "add-quarantine-file-by-name";
            Data = new QuarantineFileName();
        }

    }
    public class QuarantineFileName
    {
        public string Filename { get; set; }
    }
}
