/*
 * Registers the application's services with the dependency injection container. It first binds the
 * Countrys configuration section as options, then maps each view control interface and each view
 * model interface to its implementation as a singleton, alongside a socket service and a
 * performance counter provider. Most regions pair one control with its view model, and every
 * registration is a singleton, so resolving any interface yields the same object for the
 * container's lifetime. The method has to run before the service provider is built, because a
 * provider does not see registrations added after it was created.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using DalveTro.Infrastructure;
using DalveTro.Mvvm;
using DalveTro.Views;

namespace DalveTro.Models
{
    public static class AppConfigureServices
    {
        /// <summary>
        /// Extension on IServiceCollection, so startup code calls
        /// services.ConfigureServices(configuration); if the configuration lacks the section read
        /// below, the options keep their default values and no error is raised.
        /// </summary>
        public static void ConfigureServices(this IServiceCollection services
            , IConfiguration configuration)
        {
            // Binding is deferred: the Countrys section is read when the options value is first
            // requested, not at registration time.
            services.AddOptions<Countrys>().Bind(configuration.GetSection("Countrys"));

            // One socket instance is shared by every service that takes IAppSocket, so any state
            // it holds is common to all of them.
            services.AddSingleton<IAppSocket, AppSocket>();
            // Controls are UI elements kept as singletons, so each one is tied to the thread that
            // first resolves it and can sit in only one parent at a time.
            services.AddSingleton<IServerStatusControl, ServerStatusControl>();
            services.AddSingleton<IServerStatusViewModel, ServerStatusViewModel>();

            #region MainWindows
            // Each interface is registered exactly once; a second registration of the same
            // interface would win when a single instance is resolved.
            services.AddSingleton<IMainWindow, MainWindow>();
            services.AddSingleton<IMainViewModel, MainViewModel>();
            #endregion

            #region Home 
            services.AddSingleton<IHomeViewModel, HomeViewModel>();
            services.AddSingleton<IHomeControl, HomeControl>();
            #endregion

            #region Scan
            services.AddSingleton<IFullScanControl, FullScanControl>();
            services.AddSingleton<IFullScanViewModel, FullScanViewModel>();

            services.AddSingleton<IScanViewModel, ScanViewModel>();
            services.AddSingleton<IScanControl, ScanControl>();

            services.AddSingleton<IAdvancedScanViewModel, AdvancedScanViewModel>();
            services.AddSingleton<IAdvancedScanControl, AdvancedScanControl>();
            #endregion

            #region Mode

            services.AddSingleton<IModeControl, ModeControl>();
            services.AddSingleton<IModeViewModel, ModeViewModel>();
            #endregion

            #region License
            services.AddSingleton<ILicenseControl, LicenseControl>();
            services.AddSingleton<ILicenseViewModel, LicenseViewModel>();

            services.AddSingleton<ILicenseShowControl, LicenseShowControl>();
            services.AddSingleton<ILicenseShowViewModel, LicenseShowViewModel>();

            services.AddSingleton<IChooseActivationControl, ChooseActivationControl>();
            services.AddSingleton<IChooseActivationViewModel, ChooseActivationViewModel>();

            services.AddSingleton<ILicenseEnterControl, LicenseEnterControl>();
            services.AddSingleton<ILicenseEnterViewModel, LicenseEnterViewModel>();
            #endregion

            #region Option
            services.AddSingleton<IOptionControl, OptionControl>();
            services.AddSingleton<IOptionsViewModel, OptionsViewModel>();
            #endregion

            #region Tools
            services.AddSingleton<IQuarantineControl, QuarantineControl>();
            services.AddSingleton<IQuarantineViewModel, QuarantineViewModel>();
            services.AddSingleton<IToolsControl, ToolsControl>();
            services.AddSingleton<IToolsViewModel, ToolsViewModel>();
            #endregion
            #region Privacy Control
            services.AddSingleton<IPrivacyViewModel, PrivacyViewModel>();
            services.AddSingleton<IPrivacyControl, PrivacyControl>();
            #endregion
            #region Update
            services.AddSingleton<IUpdateViewModel, UpdateViewModel>();
            services.AddSingleton<IUpdateControl, UpdateControl>();

            services.AddSingleton<IUpdateOpsViewModel, UpdateOpsViewModel>();
            services.AddSingleton<IUpdateOpsControl, UpdateOpsControl>();

            services.AddSingleton<IAboutViewModel, AboutViewModel>();
            services.AddSingleton<IAboutControl, AboutControl>();

            services.AddSingleton<IUpdateSettingsViewModel, UpdateSettingsViewModel>();
            services.AddSingleton<IUpdateSettingsControl, UpdateSettingsControl>();
            #endregion

            #region Watch activity
            services.AddSingleton<IWatchActivityViewModel, WatchActivityViewModel>();
            services.AddSingleton<IWatchActivityControl, WatchActivityControl>();
            // As a singleton this provider is created lazily on first resolution and then reused
            // by every consumer.
            services.AddSingleton<IPerformanceCounterProvider, PerformanceCounterProvider>();
            #endregion
            #region Language
            services.AddSingleton<ILanguageControl, LanguageControl>();
            services.AddSingleton<ILanguageViewModel, LanguageViewModel>();
            #endregion
            #region Security report
            services.AddSingleton<ISecurityReportControl, SecurityReportControl>();
            services.AddSingleton<ISecurityReportViewModel, SecurityReportViewModel>();
            #endregion
            #region log file
            services.AddSingleton<ILogFileControl, LogFileControl>();
            services.AddSingleton<ILogFileViewModel, LogFileViewModel>();
            #endregion



        }
    }
}
