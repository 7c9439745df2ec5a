/*
 * Empty marker interfaces that give each screen and the main window a type key. A view model names
 * its control through ContextDefine, as WatchActivityViewModel does with IWatchActivityControl,
 * and that control is looked up by this type. The interfaces have no members, so they carry no
 * behaviour of their own.
 */
namespace DalveTro.Models
{
    /// <summary>
    /// The main window and the screens' controls, each resolved by the interface that its view
    /// model's ContextDefine names.
    /// </summary>
    public interface IMainWindow { }
    public interface IAboutControl { }
    public interface IAdvancedScanControl { }
    public interface IChooseActivationControl { }
    public interface IFullScanControl { }
    public interface IHomeControl { }
    public interface ILanguageControl { }
    public interface ILicenseControl { }
    public interface ILicenseEnterControl { }
    public interface ILicenseShowControl { }
    public interface ILogFileControl { }
    public interface IModeControl { }
    public interface IOptionControl { }
    public interface IPrivacyControl { }
    public interface IQuarantineControl { }
    public interface IScanControl { }
    public interface ISecurityReportControl { }
    public interface IServerStatusControl { }
    public interface IToolsControl { }
    public interface IUpdateControl { }
    public interface IUpdateOpsControl { }
    public interface IUpdateSettingsControl { }
    public interface IWatchActivityControl { }
}
