/*
 * Sets up the WPF application. The constructor stretches tooltip display time and calls Shutdown
 * when another process with the same name is running. OnStartup then builds an empty configuration
 * and a dependency-injection container, resolves the main window from it, and either shows that
 * window or starts minimized and hidden. The "/hide" check reads EventArg, which only AppOnStartup
 * fills, so that handler must have stored the startup arguments before OnStartup reaches the
 * check.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DalveTro.Infrastructure;
using DalveTro.Models;

namespace DalveTro
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void AppOnStartup(object sender, StartupEventArgs e)
        {
            EventArg = e;
        }
        private StartupEventArgs EventArg;
        private static void ForceWpfTooltipToStayOnTheScreen()
        {
            // Overriding the default metadata on DependencyObject changes the tooltip show
            // duration for every element, so tooltips stay open for Int32.MaxValue milliseconds
            // instead of closing after the usual few seconds; WPF allows this override only once
            // per type in a process.
            ToolTipService.ShowDurationProperty.OverrideMetadata(
                typeof(DependencyObject),
                new FrameworkPropertyMetadata(Int32.MaxValue));
        }



        private void CheckSingleInstanceApplication()
        {
            //retrieve a list of all running processes with this program's name
            var processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

            //more than 1? Then exit
            if (processes.Length > 1)
            {
                Shutdown();
            }
        }

        public App()
        {
            ForceWpfTooltipToStayOnTheScreen();
            CheckSingleInstanceApplication();
        }






        public IServiceProvider ServiceProvider { get; private set; }
        public IConfiguration Configuration { get; private set; }
        protected override void OnStartup(StartupEventArgs e)
        {
            // base.OnStartup raises the Startup event, which is where a handler such as
            // AppOnStartup receives the arguments.
            base.OnStartup(e);

            // No configuration sources are added, so Configuration has no keys; only the base path
            // is set.
            var builder = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory());
            Configuration = builder.Build();

            var serviceCollection = new ServiceCollection();
            // The factory hands out the same Configuration instance that was just built.
            serviceCollection.AddSingleton<IConfiguration>(provider => Configuration);
            AppConfigureServices.ConfigureServices(serviceCollection, Configuration);
            ServiceProvider = serviceCollection.BuildServiceProvider();

            var mainWindow = ServiceProvider.GetRequiredService<IMainWindow>();
            // The cast requires the registered IMainWindow implementation to be a Window,
            // otherwise it throws InvalidCastException.
            MainWindow = (Window)mainWindow;

            // ToLower makes the switch case-insensitive, so "/HIDE" also starts the app hidden.
            if (EventArg.Args.Length > 0 && MainWindow != null && EventArg.Args[0].ToLower() == "/hide")
            {
                MainWindow.WindowState = WindowState.Minimized;
                MainWindow.Hide();
                // The result is discarded; resolving it only makes the container create the home
                // view model while no window is shown.
                ServiceProvider.GetRequiredService<IHomeViewModel>();
            }
            else
            {
                MainWindow?.Show();
            }
        }

    }
}
