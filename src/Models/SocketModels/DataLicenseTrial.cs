/*
 * Holds the user details of a license form, mapped to snake_case JSON names, and reports
 * validation problems to bindings through IDataErrorInfo. Error and the indexer both go through
 * ValidationHelper and read the ErrorMessage of each result it returns. The email checks on this
 * class set that message to '*'. Each setter returns early on an equal value, so notifications
 * fire only on real changes.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Linq;
using DalveTro.Mvvm;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DalveTro.Models.SocketModels
{
    public class DataLicenseTrial : BaseViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Error joins every reported message with a newline, and a null message counts as empty
        /// text, so two failures give '*' and '*' on separate lines.
        /// </summary>
        [JsonIgnore]
        public string Error => string.Join(Environment.NewLine,
      ValidationHelper.GetErrors(this).Select(x => x.ErrorMessage ?? ""));
        /// <summary>
        /// The indexer calls ValidateProperty twice, once to see whether anything failed and once
        /// to build the text. The messages are joined with no separator, so two '*' failures for
        /// one property read '**', and no failure gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string this[string columnName] =>
            ValidationHelper.ValidateProperty(this, columnName).Any()
                ? string.Join(string.Empty, ValidationHelper.ValidateProperty(this, columnName).Select(x => x.ErrorMessage).ToList())
                : string.Empty;



        string _firstName;

        [JsonPropertyName("first_name")]
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (Equals(_firstName, value))
                    return;

                _firstName = value;
                NotifyPropertyChanged(() => FirstName);
            }
        }
        string _lastName;

        [JsonPropertyName("last_name")]
        public string LastName
        {
            get => _lastName;
            set
            {
                if (Equals(_lastName, value))
                    return;

                _lastName = value;
                NotifyPropertyChanged(() => LastName);
            }
        }
        string _country;

        [JsonPropertyName("country")]
        public string Country
        {
            get => _country;
            set
            {
                if (Equals(_country, value))
                    return;

                _country = value;
                NotifyPropertyChanged(() => Country);
            }
        }
        string _companyName;

        [JsonPropertyName("company_name")]
        public string CompanyName
        {
            get => _companyName;
            set
            {
                if (Equals(_companyName, value))
                    return;

                _companyName = value;
                NotifyPropertyChanged(() => CompanyName);
            }
        }
        /// <summary>
        /// ConfirmEmail exists only for the form: JsonIgnore keeps it out of the packet, Compare
        /// fails with '*' when it is not equal to Email, and EmailAddress adds a format check that
        /// a null value passes.
        /// </summary>
        string _confirmEmail;
        [JsonIgnore]
        [Compare("Email", ErrorMessage = "*")]
        [EmailAddress(ErrorMessage = "*")]
        public string ConfirmEmail
        {
            get => _confirmEmail;
            set
            {
                if (Equals(_confirmEmail, value))
                    return;

                _confirmEmail = value;
                NotifyPropertyChanged(() => ConfirmEmail);
            }
        }
        /// <summary>
        /// Email is written as email. Like ConfirmEmail, a null value passes the EmailAddress
        /// check, so that attribute alone does not flag an unset field.
        /// </summary>
        string _email;
        [JsonPropertyName("email")]
        [EmailAddress(ErrorMessage = "*")]
        public string Email
        {
            get => _email;
            set
            {
                if (Equals(_email, value))
                    return;

                _email = value;
                NotifyPropertyChanged(() => Email);
            }
        }
        string _phoneNumber;
        [JsonPropertyName("phone_number")]
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (Equals(_phoneNumber, value))
                    return;

                _phoneNumber = value;
                NotifyPropertyChanged(() => PhoneNumber);
            }
        }
        string _city;

        [JsonPropertyName("city")]
        public string City
        {
            get => _city;
            set
            {
                if (Equals(_city, value))
                    return;

                _city = value;
                NotifyPropertyChanged(() => City);
            }
        }
    }
}
