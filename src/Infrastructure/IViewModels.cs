/*
 * Declares the interfaces that resolve each screen's view model from the service provider.
 * MainViewModel.ShowContent takes one of them as a Type, resolves the class behind it, and calls
 * OnExit on the screen it leaves and OnShow on the one it shows. Only IMainViewModel,
 * IFullScanViewModel and ILicenseViewModel add members that other code can reach.
 */
using System;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The screens' view models, each resolved by its interface; navigation calls OnShow and OnExit
    /// through IBaseViewControl.
    /// </summary>
    public interface IMainViewModel : IBaseViewControl
    {
        /// <summary>
        /// Shows the screen of the given view-model interface and returns (view model, control).
        /// </summary>
        (object viewModel, object control) ShowContent(Type viewModelType);
        /// <summary>
        /// Any value but 0 is shown in English; setting it reloads the language resources and the
        /// current screen.
        /// </summary>
        int Lan { get; set; }
        string Language { get; }
        /// <summary>
        /// Called as (code, message, title) through ?.Invoke, so while it is unset no tip is shown.
        /// </summary>
        Action<int, string, string> DoScanTip { get; set; }
        Action<int, string, string> DoToolTip { get; set; }
    }

    public interface IFullScanViewModel : IBaseViewControl
    {
        /// <summary>
        /// ScanViewModel sets it to FullScanCaption or QuickScanCaption after the screen's OnShow
        /// has run.
        /// </summary>
        string CaptionScan { get; set; }
        string[] PathScanCustom { get; set; }
    }

    public interface ILicenseViewModel : IBaseViewControl
    {
        bool NoTrial { get; set; }
        DataLicense ViewClass { get; set; }
    }

    /// <summary>
    /// These declare no members and serve only as keys for ShowContent; each class behind one must
    /// be registered and must carry ContextDefine.
    /// </summary>
    public interface IHomeViewModel : IBaseViewControl { }
    public interface IScanViewModel : IBaseViewControl { }
    public interface IAdvancedScanViewModel : IBaseViewControl { }
    public interface IModeViewModel : IBaseViewControl { }
    public interface ILicenseShowViewModel : IBaseViewControl { }
    public interface IChooseActivationViewModel : IBaseViewControl { }
    public interface ILicenseEnterViewModel : IBaseViewControl { }
    public interface IOptionsViewModel : IBaseViewControl { }
    public interface IQuarantineViewModel : IBaseViewControl { }
    public interface IToolsViewModel : IBaseViewControl { }
    public interface IPrivacyViewModel : IBaseViewControl { }
    public interface IUpdateViewModel : IBaseViewControl { }
    public interface IUpdateOpsViewModel : IBaseViewControl { }
    public interface IAboutViewModel : IBaseViewControl { }
    public interface IUpdateSettingsViewModel : IBaseViewControl { }
    public interface IWatchActivityViewModel : IBaseViewControl { }
    public interface ILanguageViewModel : IBaseViewControl { }
    public interface ISecurityReportViewModel : IBaseViewControl { }
    public interface ILogFileViewModel : IBaseViewControl { }
    public interface IServerStatusViewModel : IBaseViewControl { }
}
