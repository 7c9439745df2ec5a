/*
 * Adds the expire_date number from a license reply and keeps the ExpirationTime text in step
 * whenever that number is set, including while JSON is read.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DalveTro.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace DalveTro.Models.SocketModels
{
    public class DataLicenseRes : DataLicense
    {
        double _expirationDate;
        [JsonPropertyName("expire_date")]
        public double ExpirationDate
        {
            get => _expirationDate;
            set
            {
                if (Equals(_expirationDate, value))
                    return;

                _expirationDate = value;
                NotifyPropertyChanged(() => ExpirationDate);
                // A positive value counts as seconds after the Unix epoch in UTC, so 86400 gives
                // 1970/01/02, with '/' replaced by the current culture's date separator. If
                // AddSeconds throws, the catch leaves the old text in place. Zero or negative
                // clears the text.
                if (value > 0)
                {
                    try
                    {
                        ExpirationTime = DateTime.UnixEpoch.AddSeconds(value).ToString("yyyy/MM/dd");
                    }
                    catch { }
                }
                else
                    ExpirationTime = string.Empty;
            }
        }
    }
}
