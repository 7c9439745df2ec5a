namespace DalveTro.Models
{
    /// <summary>
    /// The kind of a home-screen alert; the home screen keeps at most one alert of each.
    /// </summary>
    public enum MessageType
    {
        Active,
        NoActive,
        RealTimeProtection,
        NoUpdate,
        ScanNoComileted
    }

    /// <summary>
    /// The picture of an alert: Resources/ImagesUpdate/&lt;member&gt;.png.
    /// </summary>
    public enum ImageMessageType
    {
        Protected,
        Warning,
        Danger
    }
}
