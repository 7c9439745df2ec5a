/*
 * Client for a local WebSocket service at localhost port 5113. Request methods build JSON packets
 * that carry a type and a data field and send them. Replies arrive asynchronously on the socket's
 * message handler, which picks a branch by the reply's type, deserializes the matching result
 * model and raises the matching event or callback. Requests and replies are not paired, so a
 * caller sends a request and then listens to the event for that reply type. Some replies also
 * update state that callers read: Mode, InitializeInformationDetail, License and
 * LastReciveInitialize. Connect must succeed before sending, since a send on a socket that is not
 * open is only reported through OnMessage.
 */
using System;
using System.Text.Json;

using WebSocketSharp;

using DalveTro.Models.SocketModels;

namespace DalveTro.Models
{
    public class AppSocket : IAppSocket
    {

        #region events
        /// <summary>
        /// Both connection events are raised from the socket's open and close handlers, with null
        /// as their EventArgs.
        /// </summary>
        public event EventHandler OnDisconnect;
        public event EventHandler OnConnect;
        public event EventHandler<InitializeInformationDetail> OnInitializeInformation;
        /// <summary>
        /// Carries the raw text of replies that no branch handled, the raw text of the three
        /// non-returning branches, and the text of socket errors and failed sends.
        /// </summary>
        public event EventHandler<string> OnMessage;
        /// <summary>
        /// Receives ping frame data, and also the raw text of each initialize-information reply.
        /// </summary>
        public event EventHandler<string> OnPing;
        public event EventHandler<UpdateProgress> OnUpdate;
        public event EventHandler<ResultQuarantine> OnResultQuarantine;
        public event EventHandler<UpdateDoStart> OnUpdateStart;
        public event EventHandler<UpdateDoFinish> OnUpdateFinish;
        public event EventHandler<ScanningFileName> OnScaning;
        public event EventHandler<ScanningFinishing> OnScanningFinish;
        public event EventHandler<ResultSecurityReport> OnSecurityReport;
        public event EventHandler<ResultAbout> OnAbout;
        public event EventHandler<ResultPrivacyStatus> OnPrivacyStatus;
        public event EventHandler<ResultUpdateSettings> OnUpdateSettings;
        public event EventHandler<ResultGetMode> OnGetMode;
        public event EventHandler<ResultPacket> OnLicenseStep2;
        public event EventHandler<ResultPacket> OnSetPrivacyItemWebAccessStatus;
        public event EventHandler<ResultPacket> OnSetPrivacyItemRealtimeStatus;
        
        #endregion

        #region properties
        /// <summary>
        /// Holds the last mode reported by a get-antivirus-mode reply; it stays 0 until such a
        /// reply arrives, unless a caller sets it.
        /// </summary>
        public int Mode { get; set; }
        WebSocket Socket { get; }
        /// <summary>
        /// Replaced on every initialize-information reply.
        /// </summary>
        public InitializeInformationDetail InitializeInformationDetail { get; set; }
        /// <summary>
        /// Holds the license data from the latest license-information reply, with the license code
        /// and phone number masked before storing.
        /// </summary>
        public DataLicenseRes License { get; set; }
        /// <summary>
        /// Unlike the events, these callbacks hold one handler each. Assigning a new one replaces
        /// the previous handler, and a null callback is skipped.
        /// </summary>
        public Action<ResultLicenseTrial> OnResultLicenseTrial { get; set; }
        public Action<ResultLicenseStep1> OnResultLicenseStep1 { get; set; }
        public Action<ResultLicense> OnResultLicense { get; set; }
        /// <summary>
        /// Starts at construction time, so before the first initialize reply it reports when the
        /// object was created; each initialize reply updates it.
        /// </summary>
        public DateTime LastReciveInitialize { get; private set; } = DateTime.Now;
        public WebSocketState State
        {
            get
            {
                return Socket.ReadyState;
            }
        }
        #endregion

        #region construction
        public AppSocket()
        {
            // The socket is only created here and nothing connects until Connect is called.
            // EmitOnPing makes ping frames reach OnMessage with IsPing set, and the handler
            // forwards them to OnPing.
            Socket = new WebSocket("ws://localhost:5113")
            {
                EmitOnPing = true,
                Log = { Level = LogLevel.Debug }
            };
            Socket.OnOpen += (object sender, EventArgs args) => {
                OnConnect?.Invoke(this, null);
            };
            Socket.OnClose += (object sender,CloseEventArgs args) =>
            {
                OnDisconnect?.Invoke(this, null);
            };

            // Replies are routed by a substring search over their "type" alone, and the first
            // matching branch wins, so keep more specific markers ahead of the ones they contain.
            // Text that is not a JSON object with a type goes to OnMessage.
            Socket.OnMessage += (sender, e) =>
            {
                if (e.IsPing)
                {
                    OnPing?.Invoke(this, e.Data);
                    return;
                }
                var type = "";
                // Any failure here, including a non-string type, leaves type empty. The parsed
                // document is disposed before dispatch, and each branch parses e.Data again into
                // its own model.
                try { using var doc = JsonDocument.Parse(e.Data); type = doc.RootElement.GetProperty("type").GetString() ?? ""; } catch { }
                // These three branches do not return, so after their event the raw text also
                // reaches OnMessage at the end of the handler.
                if (type.Contains("license-step2"))
                {
                    var result = JsonSerializer.Deserialize<ResultPacket>(e.Data, MyJsonUtils.JsonOptions());
                    OnLicenseStep2?.Invoke(this, result);
                }
                else if (type.Contains("set-privacy-item-web-access-status"))
                {
                    var result = JsonSerializer.Deserialize<ResultPacket>(e.Data, MyJsonUtils.JsonOptions());
                    OnSetPrivacyItemWebAccessStatus?.Invoke(this, result);
                }
                else if (type.Contains("set-privacy-item-realtime-status"))
                {
                    var result = JsonSerializer.Deserialize<ResultPacket>(e.Data, MyJsonUtils.JsonOptions());
                    OnSetPrivacyItemRealtimeStatus?.Invoke(this, result);
                }
                else if (type.Contains("get-initialize-information"))
                {
                    // Uses its own case-insensitive options instead of the shared MyJsonUtils
                    // options.
                    var info = JsonSerializer.Deserialize<InitializeInformation>(e.Data, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                    LastReciveInitialize = DateTime.Now;
                    InitializeInformationDetail = info.Data;
                    OnInitializeInformation?.Invoke(this, info.Data);
                    OnPing?.Invoke(this, e.Data);
                    return;
                }
                else if (type.Contains("get-license-information"))
                {
                    var license = JsonSerializer.Deserialize<ResultLicense>(e.Data, MyJsonUtils.JsonOptions());
                    // Masks the code and phone number before they are stored in License or passed
                    // to OnResultLicense.
                    license.Data.License = GetCodeLicense(license.Data.License);
                    license.Data.PhoneNumber = GetPhoneNumber(license.Data.PhoneNumber);
                    License = license.Data;
                    OnResultLicense?.Invoke(license);
                    return;
                }
                else if (type.Contains("get-privacy-items-status"))
                {
                    var privacy = JsonSerializer.Deserialize<ResultPrivacyStatus>(e.Data, MyJsonUtils.JsonOptions());
                    OnPrivacyStatus?.Invoke(this, privacy);
                    return;
                }
                else if (type.Contains("get-update-settings"))
                {
                    var settings = JsonSerializer.Deserialize<ResultUpdateSettings>(e.Data, MyJsonUtils.JsonOptions());
                    OnUpdateSettings?.Invoke(this, settings);
                    return;
                }
                else if (type.Contains("get-antivirus-mode"))
                {
                    var data = JsonSerializer.Deserialize<ResultGetMode>(e.Data, MyJsonUtils.JsonOptions());
                    // Mode is updated before the event, so handlers already read the new value.
                    Mode = data.Data.Mode;
                    OnGetMode?.Invoke(this, data);
                    return;
                }
                else if (type.Contains("get-security-report"))
                {
                    var message = JsonSerializer.Deserialize<ResultSecurityReport>(e.Data, MyJsonUtils.JsonOptions());
                    OnSecurityReport?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("get-about"))
                {
                    var message = JsonSerializer.Deserialize<ResultAbout>(e.Data, MyJsonUtils.JsonOptions());
                    OnAbout?.Invoke(this, message);
                    return;
                }

                else if (type.Contains("license-trial"))
                {
                    var trial = JsonSerializer.Deserialize<ResultLicenseTrial>(e.Data, MyJsonUtils.JsonOptions());
                    OnResultLicenseTrial?.Invoke(trial);
                    return;
                }
                else if (type.Contains("license-step1"))
                {
                    var step1 = JsonSerializer.Deserialize<ResultLicenseStep1>(e.Data, MyJsonUtils.JsonOptions());
                    OnResultLicenseStep1?.Invoke(step1);
                    return;
                }

                else if (type.Contains("quarantine-files-name"))
                {
                    var message = JsonSerializer.Deserialize<ResultQuarantine>(e.Data, MyJsonUtils.JsonOptions());
                    OnResultQuarantine?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("updating-db-progress"))
                {
                    var message = JsonSerializer.Deserialize<UpdateProgress>(e.Data, MyJsonUtils.JsonOptions());
                    OnUpdate?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("database-update-start"))
                {
                    var message = JsonSerializer.Deserialize<UpdateDoStart>(e.Data, MyJsonUtils.JsonOptions());
                    OnUpdateStart?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("database-update-finish"))
                {
                    var message = JsonSerializer.Deserialize<UpdateDoFinish>(e.Data, MyJsonUtils.JsonOptions());
                    OnUpdateFinish?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("scanning-file-name"))
                {
                    var message = JsonSerializer.Deserialize<ScanningFileName>(e.Data, MyJsonUtils.JsonOptions());
                    OnScaning?.Invoke(this, message);
                    return;
                }
                else if (type.Contains("scanning-finish"))
                {
                    var message = JsonSerializer.Deserialize<ScanningFinishing>(e.Data, MyJsonUtils.JsonOptions());
                    OnScanningFinish?.Invoke(this, message);
                    return;
                }
                OnMessage?.Invoke(this, e.Data);
            };
            // Socket errors are reported as text through OnMessage, the same channel used for
            // unhandled replies.
            Socket.OnError += (sender, e) =>
            {
                OnMessage?.Invoke(this, e.Message);
            };
        }
        #endregion
        #region method
        /// <summary>
        /// Keeps the first five characters and stars the rest, so the length is unchanged:
        /// "ABCDEFGH" becomes "ABCDE***". Null, empty and strings under six characters come back
        /// unchanged, and a six-character string gets one star.
        /// </summary>
        string GetCodeLicense(string license)
        {
            if (string.IsNullOrEmpty(license))
            {
                return license;
            }
            if (license.Length < 6)
                return license;
            return license.Substring(0, 5) + new string('*', license.Length - 5);
        }
        /// <summary>
        /// Keeps the first four and the last two characters and stars the ones between, so the
        /// length stays. "1234567890" becomes "1234****90". Null, empty and anything under six
        /// characters are returned unchanged.
        /// </summary>
        string GetPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
                return phoneNumber;
            if (phoneNumber.Length < 6)
                return phoneNumber;
            // A six-character number such as "123456" gets zero stars and comes back looking
            // unchanged.
            return phoneNumber.Substring(0, 4) + new string('*', phoneNumber.Length - 6) + phoneNumber.Substring(phoneNumber.Length - 2, 2);
        }
        /// <summary>
        /// Returns false both when the socket is already open and when connecting fails. Exceptions
        /// from Connect are swallowed, and the result is read from ReadyState.
        /// </summary>
        public bool Connect()
        {
            if (Socket.ReadyState == WebSocketState.Open)
                return false;
            try
            {
                Socket.Connect();
            }
            catch
            {

            }
            return Socket.ReadyState == WebSocketState.Open;
        }
        /// <summary>
        /// Reports whether the socket has reached Closed once Close returns.
        /// </summary>
        public bool Close()
        {
            Socket.Close();
            return Socket.ReadyState == WebSocketState.Closed;
        }

        /// <summary>
        /// Serializes the packet with the shared options and forwards it to the string overload; it
        /// returns true whatever happened to the text.
        /// </summary>
        bool Send(object data)
        {
            var str = JsonSerializer.Serialize(data, MyJsonUtils.JsonOptions());
            Send(str);
            return true;
        }
        /// <summary>
        /// Only InvalidOperationException is caught, and the result is true even then, so the bool
        /// returned by request methods does not show delivery.
        /// </summary>
        bool Send(string data)
        {
            try
            {
                Socket.Send(data);
            }
            catch (InvalidOperationException e)
            {
                // Sent while the socket is not open: reported like other socket errors.
                OnMessage?.Invoke(this, e.Message);
            }
            return true;
        }
        #region requests

        public bool GetQuarantine()
        {
            return Send(new SocketModels.GetQuarantine());
        }
        public bool GetSecurityReport()
        {
            return Send(new SocketModels.GetSecurityReport());
        }
        public bool GetAbout()
        {
            return Send(new SocketModels.GetAbout());
        }
        /// <summary>
        /// The add, delete and restore methods share one packet model and differ only in the type
        /// string.
        /// </summary>
        public bool AddQuarantineFileByName(string file)
        {
            var packet = new SocketModels.QuarantineFileByName();
            packet.Type = "add-quarantine-file-by-name";
            packet.Data.Filename = file;
            return Send(packet);
        }
        public bool DeleteQuarantineFileByName(string file )
        {
            var packet = new SocketModels.QuarantineFileByName();
            packet.Type = "delete-quarantine-file-by-name";
            packet.Data.Filename = file;
            return Send(packet);
        }
        public bool RestoreQuarantineFileByName(string file)
        {
            var packet = new SocketModels.QuarantineFileByName();
            packet.Type = "restore-quarantine-file-by-name";
            packet.Data.Filename = file;
            return Send(packet);
        }
        /// <summary>
        /// Sends a ping request as a JSON text message, not as a WebSocket ping frame.
        /// </summary>
        public void Ping()
        {
            Send("{\"type\":\"ping\",\"data\":{}}");
        }
        /// <summary>
        /// Builds the packet by concatenation with item inserted unescaped, so item must be a plain
        /// type name such as the constants passed by the SetPrivacy methods. SetPrivacyWeb(true)
        /// sends {"type":"set-privacy-item-web-access-status","data":{"status":true}}.
        /// </summary>
        bool SetPrivacy(string item, bool state)
        {
            return Send("{\"type\":\"" + item + "\",\"data\":{\"status\":"+(state ?  "true" : "false") + "}}");
        }

        public bool GetPrivacy()
        {
            return Send("{\"type\":\"get-privacy-items-status\",\"data\":{}}");
        }
        public bool GetUpdateSettings()
        {
            return Send("{\"type\":\"get-update-settings\",\"data\":{}}");
        }
        public bool GetMode()
        {
            return Send("{\"type\":\"get-antivirus-mode\",\"data\":{}}");
        }
        public bool SetPrivacyRealtime(bool state)
        {
            return SetPrivacy("set-privacy-item-realtime-status", state);
        }
        public bool SetUpdateSettingsIntervalTime(int interval)
        {
            // The interval is written into the packet as a bare JSON number.
            return Send("{\"type\":\"set-update-interval\" ,\"data\":{\"interval\": " + interval + "}}");
        }
        public bool SetMode(int mode)
        {
            return Send("{\"type\":\"set-antivirus-mode\",\"data\":{\"mode\":" + mode + "}}");
        }
        public bool PerformUpgradAV()
        {
            return Send("{\"type\":\"perform-upgrade\",\"data\":{}}");
        }
        public bool ClearDbCache()
        {
            return Send("{\"type\":\"clear-db-cache\",\"data\":{}}");
        }
        public bool SetPrivacyGamer(bool state)
        {
            return SetPrivacy("set-privacy-item-gamer-mode-status", state);
        }
        public bool SetPrivacyEmail(bool state)
        {
            return SetPrivacy("set-privacy-item-email-protection-status", state);
        }
        public bool SetPrivacyWeb(bool state)
        {
            return SetPrivacy("set-privacy-item-web-access-status", state);
        }
        public bool CustomScan(string[] path)
        {
            return Send(new SocketModels.CustomScan(path));
        }
        /// <summary>
        /// Reuses the full-scan packet with only its type changed to quick-scan.
        /// </summary>
        public bool QuickScan(string path)
        {
            var scan = new SocketModels.FullScan(path);
            scan.Type = "quick-scan";
            return Send(scan);
        }
        public bool FullScan(string path)
        {
            return Send(new SocketModels.FullScan(path));
        }
        public bool StopScan()
        {
            return Send(new SocketModels.StopScan());
        }
        public bool GetScanInformation()
        {
            return Send(new SocketModels.ScanInformation());
        }
        /// <summary>
        /// Sends the trial request and then immediately asks for license information; it returns
        /// the trial send's result, which is always true.
        /// </summary>
        public bool LicenseTrial(LicenseTrial data)
        {
            var ret = Send(data);
            GetLicense();
            return ret;
        }
        public bool LicenseStep2(License data)
        {
            return Send(data);
        }
        public bool GetInitializeInformation()
        {
            return Send(new SocketModels.GetInitializeInformation());
        }
        public bool GetLicense()
        {
            return Send(new SocketModels.GetLicense());
        }
        public bool LicenseStep1(string code)
        {
            // JsonSerializer.Serialize quotes and escapes code, so it lands in the packet as a
            // JSON string, and a null code becomes null.
            return Send("{\"type\":\"license-step1\",\"data\":{\"license\":" + JsonSerializer.Serialize(code) + "}}");
        }
        public bool GetUpdate()
        {
            return Send(new GetUpdate());
        }
        public bool StopUpdateDb()
        {
            return Send(new StopUpdateDb()); 
        }
        #endregion
        #endregion
    }
}
