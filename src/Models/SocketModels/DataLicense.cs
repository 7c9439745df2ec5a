/*
 * Extends the trial form with the license text and with fields used only for display.
 * ExpirationTime, Note and FullName carry JsonIgnore. When this object goes out as the data of a
 * License packet, only License and the inherited members without JsonIgnore are written.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DalveTro.Mvvm;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DalveTro.Models.SocketModels
{
    public class DataLicense: DataLicenseTrial
    {
        string _expirationTime;
        [JsonIgnore]
        public string ExpirationTime
        {
            get => _expirationTime;
            set
            {
                if (Equals(_expirationTime, value))
                    return;

                _expirationTime = value;
                NotifyPropertyChanged(() => ExpirationTime);
            }
        }
        /// <summary>
        /// FullName is rebuilt on each read and raises no notification of its own. A null part
        /// becomes empty text, so a missing FirstName leaves a leading space.
        /// </summary>
        [JsonIgnore]

        public string FullName => FirstName + " " + LastName;
        string _license;
        public string License
        {
            get => _license;
            set
            {
                if (Equals(_license, value))
                    return;

                _license = value;
                NotifyPropertyChanged(() => License);
            }
        }
        string _note;
        [JsonIgnore]
        public string Note
        {
            get => _note;
            set
            {
                if (Equals(_note, value))
                    return;

                _note = value;
                NotifyPropertyChanged(() => Note);
            }
        }

    }
}
