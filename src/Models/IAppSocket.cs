/*
 * Sets the contract for the connection to the protection engine. Each request method sends one
 * request and returns a bool. Replies come back as events, as the three Action callbacks, or as
 * cached values such as Mode, InitializeInformationDetail, License and LastReciveInitialize. The
 * tests expect the following of AppSocket: a reply with no event of its own reaches OnMessage, and
 * an initialize reply also raises OnPing. They also expect Mode to be set before OnGetMode is
 * raised. While disconnected, a request still returns true and reports its error through
 * OnMessage.
 */
using System;
using DalveTro.Models.SocketModels;

namespace DalveTro.Models
{
    /// <summary>
    /// The engine connection that the screens share; AppSocket is the one implementation.
    /// </summary>
    public interface IAppSocket
    {
        event EventHandler OnDisconnect;
        event EventHandler OnConnect;
        event EventHandler<InitializeInformationDetail> OnInitializeInformation;
        /// <summary>
        /// Carries the raw text of replies that no other event takes, such as the gamer-mode
        /// setting or clear-db-cache, and also carries send errors.
        /// </summary>
        event EventHandler<string> OnMessage;
        /// <summary>
        /// The tests expect the raw initialize reply here as well, so that reply counts as a sign
        /// that the engine is alive.
        /// </summary>
        event EventHandler<string> OnPing;
        event EventHandler<UpdateProgress> OnUpdate;
        event EventHandler<ResultQuarantine> OnResultQuarantine;
        event EventHandler<UpdateDoStart> OnUpdateStart;
        event EventHandler<UpdateDoFinish> OnUpdateFinish;
        event EventHandler<ScanningFileName> OnScaning;
        event EventHandler<ScanningFinishing> OnScanningFinish;
        event EventHandler<ResultSecurityReport> OnSecurityReport;
        event EventHandler<ResultAbout> OnAbout;
        event EventHandler<ResultPrivacyStatus> OnPrivacyStatus;
        event EventHandler<ResultUpdateSettings> OnUpdateSettings;
        event EventHandler<ResultGetMode> OnGetMode;
        event EventHandler<ResultPacket> OnLicenseStep2;
        event EventHandler<ResultPacket> OnSetPrivacyItemWebAccessStatus;
        event EventHandler<ResultPacket> OnSetPrivacyItemRealtimeStatus;

        /// <summary>
        /// This is filled from the get-antivirus-mode reply before OnGetMode is raised, so handlers
        /// of that event read the new value.
        /// </summary>
        int Mode { get; set; }
        InitializeInformationDetail InitializeInformationDetail { get; set; }
        /// <summary>
        /// Holds the licence as received, with the licence code and phone number masked.
        /// </summary>
        DataLicenseRes License { get; set; }
        /// <summary>
        /// These are Action properties rather than events, so assigning one replaces the earlier
        /// handler.
        /// </summary>
        Action<ResultLicenseTrial> OnResultLicenseTrial { get; set; }
        Action<ResultLicenseStep1> OnResultLicenseStep1 { get; set; }
        Action<ResultLicense> OnResultLicense { get; set; }
        /// <summary>
        /// Moves forward with every initialize reply.
        /// </summary>
        DateTime LastReciveInitialize { get; }
        WebSocketSharp.WebSocketState State { get; }

        /// <summary>
        /// Returns false when the socket is already open and leaves the connection as it is.
        /// </summary>
        bool Connect();
        bool Close();
        bool GetQuarantine();
        bool GetSecurityReport();
        bool GetAbout();
        bool AddQuarantineFileByName(string file);
        bool DeleteQuarantineFileByName(string file);
        bool RestoreQuarantineFileByName(string file);
        void Ping();
        bool GetPrivacy();
        bool GetUpdateSettings();
        bool GetMode();
        bool SetPrivacyRealtime(bool state);
        bool SetUpdateSettingsIntervalTime(int interval);
        bool SetMode(int mode);
        bool PerformUpgradAV();
        bool ClearDbCache();
        bool SetPrivacyGamer(bool state);
        bool SetPrivacyEmail(bool state);
        bool SetPrivacyWeb(bool state);
        bool CustomScan(string[] path);
        bool QuickScan(string path);
        bool FullScan(string path);
        bool StopScan();
        bool GetScanInformation();
        bool LicenseTrial(LicenseTrial data);
        bool LicenseStep2(License data);
        bool GetInitializeInformation();
        bool GetLicense();
        bool LicenseStep1(string code);
        bool GetUpdate();
        bool StopUpdateDb();
    }
}
