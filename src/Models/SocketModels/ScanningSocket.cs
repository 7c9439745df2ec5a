/*
 * Scan packets in both directions. FullScan sends one path and CustomScan an array of paths, each
 * wrapped in a data object built by its constructor. StopScan and ScanInformation send only a
 * type. Progress comes back per file as ScanningFileName with running counts, and the end of a
 * scan as ScanningFinishing with totals and flags for quick or stopped scans.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalveTro.Models.SocketModels
{
    public class FullScan : ParentPacket
    {   
        public PathScan Data { get; set; }

        public FullScan(string path)
        {
            Type = "full-scan";
            Data = new PathScan() { 
            Path = path
            };
        }
    }
    public class StopScan: ParentPacket 
    {
        public object Data { get; set; }

        public StopScan()
        {
            Type = "stop-scan";
        }

    }
    /// <summary>
    /// Has no constructor that sets Type, so its type comes from the received JSON, and the same
    /// holds for ScanningFinishing.
    /// </summary>
    public class ScanningFileName: ParentPacket
    {
        public ScanningDetail Data { get; set; }
    }

    public class ScanningFinishing: ResultPacket 
    {
        public ScanningFinishDetail Data { get; set; }
    }

    public class ScanningFinishDetail
    {
        public decimal Time { get; set; }
        public string Path { get; set; }

        [JsonPropertyName("is_quick_scan")]
        public bool IsQuickScan { get; set; }

        [JsonPropertyName("is_stopped")]
        public bool IsStopped { get; set; }

        public long Scanned { get; set; }

        [JsonPropertyName("total_infected")]
        public long TotalInfected { get; set; }
        public long Unresolved { get; set; }

    }
    public class ScanningDetail
    {
        public string Name { get; set; }
        public bool Infected { get; set; }
        public long Scanned { get; set; }
        public long Unresolved { get; set; }

        [JsonPropertyName("total_infected")]
        public long TotalInfected { get; set; }
    }
    public class ScanInformation: ParentPacket 
    {
        public object Data { get; set; }

        public ScanInformation()
        {
            Type = "get-last-scan-information";
        }
    }
    public class PathScan
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Path here is an array under the same name as the single Path of PathScan, so the two
    /// requests differ in the shape of the JSON value, not in its key.
    /// </summary>
    public class PathsScan
    {
        public string[] Path { get; set; }
    }
    public class CustomScan : ParentPacket
    {
        public PathsScan Data { get; set; }

        public CustomScan(string[] path)
        {
            Type = "custom-scan";
            Data = new PathsScan() {
                Path = path 
            };
        }
    }
 
}
