/*
 * Holds the fixed string names that identify socket messages, grouped by area: settings, privacy
 * items, quarantine files, the security report, scanning, licensing, antivirus mode, about, and
 * database updates. Every value is a compile-time constant, so any assembly referencing these
 * fields embeds the literal text. Changing a value therefore needs a rebuild of the code that uses
 * it, and the other end of the socket must use the same text.
 */
namespace DalveTro.Models.SocketModels
{
    public static class StatePacket
    {
        public const string GetInitializeInformation = "get-initialize-information";
        public const string GetUpdateSettings = "get-update-settings";

        public const string GetPrivacyItemsStatus = "get-privacy-items-status";
        public const string SetPrivacyItemWebAccessStatus = "set-privacy-item-web-access-status";
        public const string SetPrivacyItemRealtimeStatus = "set-privacy-item-realtime-status";

        public const string GetQuarantineFilesName = "get-quarantine-files-name";
        public const string AddQuarantineFileByName = "add-quarantine-file-by-name";
        public const string DeleteQuarantineFileByName = "delete-quarantine-file-by-name";
        public const string RestoreQuarantineFileByName = "restore-quarantine-file-by-name";

        public const string GetSecurityReport = "get-security-report";

        /// <summary>
        /// The value drops the get- prefix that the name suggests, so matching must use "full-scan"
        /// exactly as written; the same holds for the quick, custom and stop scan constants below.
        /// </summary>
        public const string GetFullScan = "full-scan";
        public const string GetQuickScan = "quick-scan";
        public const string GetCustomScan = "custom-scan";
        public const string GetStopScan = "stop-scan";
        public const string ScanningFileName = "scanning-file-name";
        public const string ScanningFinish = "scanning-finish";
        public const string GetLastScanInformation = "get-last-scan-information";

        public const string LicenseTrial = "license-trial";
        public const string GetLicenseInformation = "get-license-information";
        public const string LicenseStep1 = "license-step1";
        public const string LicenseStep2 = "license-step2";

        /// <summary>
        /// Unlike the other values, this one is upper case and contains a space, so a
        /// case-sensitive comparison must use it exactly.
        /// </summary>
        public const string FirstUse = "FIRST USE";

        public const string QuarantineFilesName = "quarantine-files-name";

        
        public const string GetAntivirusMode = "get-antivirus-mode";
        public const string GetAbout = "get-about";

        public const string GetUpdate = "update-db";
        public const string StopUpdateDb = "stop-update-db";

        public const string UpdatingDbProgress = "updating-db-progress";
        public const string DatabaseUpdateStart = "database-update-start";
        public const string DatabaseUpdateFinish = "database-update-finish";
    }
}
