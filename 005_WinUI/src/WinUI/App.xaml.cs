using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Ninject;
using Reports.ReportGenerator;
using WinUI.Communication;
using WinUI.Models.EntityData;
using WinUI.Services;
using WinUI.Utils;
using WinUI.Windows;

namespace WinUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Properties

        public static Guid CurrentAffiliateId { get; set; }

        public static UserModel CurrentUser { get; set; }

        public static List<UserModel> Executors { get; set; }

        public static IKernel Kernel { get; private set; }

        public static string ServerUrl { get; set; }

        public static MainWindow TheMainWindow { get; set; }

        #endregion

        #region Methods

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            DtoMappings.Bind();
            Kernel = new StandardKernel();
            Kernel.Bind<IReportGenerator>().To<ReportGenerator>();

            var update = await UpdateChecker.CheckAsync();
            if (update != null && PopupMessageManager.Question($"Доступна новая версия {update.Version}. Установить обновление?"))
            {
                var appDir = AppDomain.CurrentDomain.BaseDirectory;
                var zipPath = Path.Combine(Path.GetTempPath(), $"andrology-{update.Version}.zip");
                try
                {
                    await UpdateChecker.DownloadAsync(update, zipPath);
                    Process.Start(
                        Path.Combine(appDir, "ClientBootstrapper.exe"),
                        $"\"{zipPath}\" \"{appDir.TrimEnd('\\')}\" \"WinUI.exe\" {Process.GetCurrentProcess().Id}");
                    Shutdown();
                    return;
                }
                catch (Exception exception)
                {
                    PopupMessageManager.Warning("Не удалось загрузить обновление: " + exception.Message);
                }
            }

            ShutdownMode = ShutdownMode.OnLastWindowClose;
            new LoginWindow().Show();
        }

        #endregion
    }
}
