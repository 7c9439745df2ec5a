/*
 * Backs the registration form used for a trial or for an entered license. The constructor loads
 * countries and their cities from the embedded Data.json and makes the city list follow the
 * country chosen in ViewClass. The submit command checks the fields in a fixed order, fills in
 * defaults and sends the form through the socket's LicenseStep2. The reply reaches OnLicenseStep2,
 * which OnShow subscribes and OnExit unsubscribes. NoTrial picks the mode: when it is false the
 * license is sent as TRIAL, and each time it is set it also picks the caption resource.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Extensions.FileProviders;
using License = DalveTro.Models.SocketModels.License;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(ILicenseControl))]
    public class LicenseViewModel : BaseViewModel2, ILicenseViewModel
    {
        private readonly IAppSocket _appSocket;
        private DataLicense _viewClass;
        private readonly IMainViewModel _mainViewModel;
        public ICommand DoButton { get; set; }

        private ObservableCollection<City> _city;
        public ObservableCollection<City> City
        {
            get => _city;
            set
            {
                if (value == _city)
                    return;

                _city = value;
                NotifyPropertyChanged(()=> City);
            }
        }

        private ObservableCollection<Country> _country;
        public ObservableCollection<Country> Country
        {
            get => _country;
            set
            {
                if (value == _country)
                    return;

                _country = value;
                NotifyPropertyChanged(()=> Country);
            }
        }

        /// <summary>
        /// Backs NoTrial and starts true, so a form that is never switched sends whatever License
        /// it holds.
        /// </summary>
        private bool _trial = true;

        public LicenseViewModel(IAppSocket appSocket, IMainViewModel mainViewModel)
        {
            _appSocket = appSocket;
            _mainViewModel = mainViewModel;

            ViewClass = new DataLicense();
            DoButton = new DelegateCommand<string>(doButton, null);

            var embeddedProvider = new EmbeddedFileProvider(Assembly.GetExecutingAssembly());
            var fileInfo = embeddedProvider.GetFileInfo("Data.json");
            // The resource is read once per instance; a read or parse failure is thrown from the
            // constructor.
            using var sr = new StreamReader(fileInfo.CreateReadStream());
            var jsonText = sr.ReadToEnd();
            var countrys = JsonSerializer.Deserialize<Countrys>(jsonText);

            Country = new ObservableCollection<Country>(countrys.Country);

            // The handler is attached only to the DataLicense created above, so a different object
            // assigned to ViewClass later does not drive City.
            ViewClass.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(ViewClass.Country))
                    return;
                // Lookup is by exact Name and takes the first match. A country missing from the
                // data, or no country at all, yields an empty city list rather than null.
                var country = countrys.Country.FirstOrDefault(x => x.Name == ViewClass.Country);
                City = country == null ? new ObservableCollection<City>() : new ObservableCollection<City>(country.City);
            };
        }

        public bool NoTrial
        {
            get => _trial;
            set
            {
                // Caption follows the mode each time it is set, even to the value it has.
                LicenseCaption = (string)(value ? Application.Current.FindResource("LicenseCaptionNoTrial") : Application.Current.FindResource("LicenseCaption"));
                if (_trial == value)
                    return;

                _trial = value;
                NotifyPropertyChanged(() => NoTrial);
            }
        }

        public DataLicense ViewClass
        {
            get => _viewClass;
            set
            {
                if (Equals(_viewClass, value))
                    return;

                _viewClass = value;
                NotifyPropertyChanged(() => ViewClass);
            }
        }

        private bool _showBack;
        public bool ShowBack
        {
            get => _showBack;
            set
            {
                if (Equals(_showBack, value))
                    return;

                _showBack = value;
                NotifyPropertyChanged(() => ShowBack);
            }
        }

        private string _licenseCaption;
        public string LicenseCaption
        {
            get => _licenseCaption;
            set
            {
                if (Equals(LicenseCaption,value))
                    return;

                _licenseCaption = value;
                NotifyPropertyChanged(() => LicenseCaption);
            }
        }


        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                if (Equals(Message, value))
                    return;

                _message = value;
                NotifyPropertyChanged(() => Message);
            }
        }
        private bool _doProgress;
        public bool DoProgress
        {
            get => _doProgress;
            set
            {
                if (Equals(_doProgress, value))
                    return;

                _doProgress = value;
                NotifyPropertyChanged(() => DoProgress);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            _appSocket.OnResultLicenseTrial = null;
            // Removing the handler pairs with the += in OnShow, so repeated show and exit cycles
            // do not stack handlers and process one reply several times. The trial-result callback
            // on the socket is cleared as well.
            _appSocket.OnLicenseStep2 -= OnLicenseStep2;
        }

        public override void OnShow()
        {
            base.OnShow();

            // Each showing re-enables Back and clears any earlier message.
            ShowBack = true;
            Message = string.Empty;
            _appSocket.OnLicenseStep2 += OnLicenseStep2;
        }

        public void OnLicenseStep2(object sender, ResultPacket e)
        {
            // Any reply ends the progress state, whatever its code.
            DoProgress = false;
            if (e.Result.Code == 0)
            {
                // BeginInvoke queues the switch to the home view on the UI thread without waiting,
                // and the early return leaves ShowBack as it is.
                Application.Current.Dispatcher.BeginInvoke(() => { _mainViewModel.ShowContent(typeof(IHomeViewModel)); });
                return;
            }
            else if (e.Result.Code == 1013 || e.Result.Code == 903)
            {
                // For these two codes the license is requested again, and a localized ReuseLicense
                // text is shown instead of the server's message.
                _appSocket.GetLicense();
                Message = (string)Application.Current.FindResource("ReuseLicense");
            }
            else
            {
                Message = e.Result.Message;
            }
            ShowBack = true;
        }

        private void doButton(string data)
        {
            if (data == "submit")
            {
                Message = "";
                // Accepts a prefix of 9, 09 or +989, then two digits, three digits and four
                // digits, with an optional hyphen before each of the last two groups. For example,
                // 0912-345-6789 is read as 09, 12, -345, -6789.
                var regex = new Regex("((0?9)|(\\+989))([0-9][0-9])-?[0-9]{3}-?[0-9]{4}");

                // Fields are checked in this order, and only the first empty one is reported, each
                // with its own localized prompt.
                if (string.IsNullOrEmpty(ViewClass.FirstName))
                {
                    Message = (string)Application.Current.FindResource("enterFirstName");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.LastName))
                {
                    Message = (string)Application.Current.FindResource("enterLastName");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.Country))
                {
                    Message = (string) Application.Current.FindResource("enterCountry");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.City))
                {
                    Message = (string)Application.Current.FindResource("enterCity");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.Email))
                {
                    Message = (string)Application.Current.FindResource("enterEmail");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.ConfirmEmail))
                {
                    Message = (string)Application.Current.FindResource("enterConfirmEmail");
                    return;
                }

                if (string.IsNullOrEmpty(ViewClass.PhoneNumber))
                {
                    Message = (string)Application.Current.FindResource("enterPhoneNumber");
                    return;
                }
                var match = regex.Match(ViewClass.PhoneNumber);
                // Match finds the first hit anywhere in the text, so the length check is what
                // makes the pattern cover the whole input. For example, x09123456789 gives an
                // 11-character match against 12 characters and is rejected.
                if (!match.Success||match.Value.Length!=ViewClass.PhoneNumber.Length)
                {
                    Message = (string)Application.Current.FindResource("enterPhoneNumberValidation");
                    return;
                }


                // The default is written into the bound model, so the form shows unknown after
                // submit.
                if (string.IsNullOrEmpty(ViewClass.CompanyName)) ViewClass.CompanyName = "unknown";

                // In trial mode any License text is overwritten with TRIAL. With NoTrial set, the
                // License typed in or filled in by the license-entry view is sent as it is.
                if (!NoTrial)
                    ViewClass.License = "TRIAL";


                _appSocket.LicenseStep2(new License { Data = ViewClass });
                // The progress state stays on until OnLicenseStep2 handles the reply.
                DoProgress = true;
            }
            else if (data == "back")
            {
              
                    // Any parameter other than submit or back does nothing.
                    Application.Current.Dispatcher.BeginInvoke(() => { _mainViewModel.ShowContent(typeof(IChooseActivationViewModel)); });
               
            }
         
        }
    }
}
