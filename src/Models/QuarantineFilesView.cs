namespace DalveTro.Models
{
    /// <summary>
    /// One infected file that a scan found, listed on the scan screen by its location.
    /// </summary>
    public class QuarantineFilesView
    {
        public string Location { get; set; }
    }
}
