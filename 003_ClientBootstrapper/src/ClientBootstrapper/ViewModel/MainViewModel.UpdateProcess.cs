/*
 * Installs an update package over an application directory after the launching process has exited.
 * The constructor reads the package path, application directory, executable name and parent
 * process id from the arguments, then starts RunUpdate on the thread pool. RunUpdate waits for the
 * parent process and checks its inputs. It extracts the zip into a fresh temp folder and copies
 * each file into the application directory, backing up any file it overwrites. Finally it launches
 * the new executable, cleans up and shuts the app down. If copying or launching fails, RollBack
 * restores the previous files. Every progress or error message reaches the bound Status through
 * the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace ClientBootstrapper.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// IsProtectedFile checks for this name, so the updater's own executable is never
        /// overwritten from the package.
        /// </summary>
        private const string UpdaterExeName = "ClientBootstrapper.exe";

        private readonly string zipPath;
        private readonly string appDir;
        private readonly string exeName;
        private readonly int parentProcessId;

        private string status = "Подготовка...";

        public string Status
        {
            get => status;
            // Raises PropertyChanged after storing the value; SetStatus always assigns it on the
            // UI thread.
            private set
            {
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MainViewModel(string[] args)
        {
            // Expected order is package zip, application directory, executable name, then parent
            // process id. With fewer than four arguments or a non-numeric id, no update starts and
            // only an error status is shown.
            if (args.Length >= 4 &&
                int.TryParse(args[3], out parentProcessId))
            {
                // Пути фиксируются до асинхронной установки обновления,
                // чтобы относительный путь пакета не зависел от текущего рабочего каталога.
                zipPath = Path.GetFullPath(args[0]);
                appDir = Path.GetFullPath(args[1]);
                exeName = args[2];

                // The task is not awaited; RunUpdate catches its own exceptions and reports them
                // through Status.
                Task.Run(RunUpdate);
            }
            else
            {
                SetStatus("Ошибка: неверные аргументы запуска.");
            }
        }

        private async Task RunUpdate()
        {
            try
            {
                SetStatus("Ожидание завершения приложения...");
                // No file is touched until the parent has exited, and a timeout aborts the whole
                // update.
                await WaitForParentProcess();

                if (!File.Exists(zipPath))
                    throw new FileNotFoundException("Пакет обновления не найден.", zipPath);

                if (!Directory.Exists(appDir))
                    throw new DirectoryNotFoundException("Каталог приложения не найден: " + appDir);

                // A new id on each run keeps the extract and backup folders of separate runs apart
                // in the temp directory.
                string operationId = Guid.NewGuid().ToString("N");
                string extractDir = Path.Combine(Path.GetTempPath(), "jallarel_update_" + operationId);
                string backupDir = Path.Combine(Path.GetTempPath(), "jallarel_backup_" + operationId);

                SetStatus("Распаковка обновления...");
                ExtractSafely(zipPath, extractDir);

                // The executable must sit at exeName relative to the package root, otherwise
                // nothing is installed.
                if (!File.Exists(Path.Combine(extractDir, exeName)))
                    throw new InvalidDataException("В пакете отсутствует " + exeName + ".");

                SetStatus("Установка файлов...");
                List<string> installedFiles = new();
                // Case-insensitive, so for example Bin\A.dll and bin\a.dll count as the same path.
                HashSet<string> filesWithBackup = new(StringComparer.OrdinalIgnoreCase);

                // Remembers directories already created, so files sharing a folder trigger only
                // one CreateDirectory.
                HashSet<string> preparedDirectories = new(StringComparer.OrdinalIgnoreCase);

                try
                {
                    foreach (string file in Directory.GetFiles(
                        extractDir,
                        "*",
                        SearchOption.AllDirectories))
                    {
                        string relative = GetRelativePath(extractDir, file);

                        if (IsProtectedFile(relative))
                            continue;

                        string destination = GetSafeDestination(appDir, relative);
                        string destinationDirectory = Path.GetDirectoryName(destination);
                        if (preparedDirectories.Add(destinationDirectory))
                            Directory.CreateDirectory(destinationDirectory);

                        // Only files that already exist get a backup; RollBack deletes any
                        // installed file without one.
                        if (File.Exists(destination))
                        {
                            string backup = GetSafeDestination(backupDir, relative);
                            Directory.CreateDirectory(Path.GetDirectoryName(backup));
                            File.Copy(destination, backup, overwrite: true);
                            filesWithBackup.Add(relative);
                        }

                        // Recorded before the copy, so a copy that fails partway is still rolled
                        // back.
                        installedFiles.Add(relative);
                        File.Copy(file, destination, overwrite: true);
                    }
                }
                catch
                {
                    SetStatus("Ошибка установки. Восстановление предыдущей версии...");
                    // Undoes the copies in reverse order, then rethrows so the outer catch reports
                    // the error.
                    RollBack(installedFiles, filesWithBackup, backupDir);
                    throw;
                }

                SetStatus("Запуск приложения...");
                try
                {
                    Process.Start(Path.Combine(appDir, exeName));
                }
                catch
                {
                    // A launch failure also reverts the installed files, leaving the previous
                    // version in place.
                    SetStatus("Не удалось запустить новую версию. Восстановление...");
                    RollBack(installedFiles, filesWithBackup, backupDir);
                    throw;
                }

                // Cleanup only happens on success and errors are ignored; after a failure the zip
                // and temp folders remain.
                TryDeleteFile(zipPath);
                TryDeleteDirectory(extractDir);
                TryDeleteDirectory(backupDir);

                // Shutdown is marshalled to the UI thread because RunUpdate runs on the thread
                // pool.
                Application.Current.Dispatcher.Invoke(
                    () => Application.Current.Shutdown());
            }
            catch (Exception ex)
            {
                // The window stays open showing the message, since Shutdown is reached only on
                // success.
                SetStatus("Ошибка: " + ex.Message);
            }
        }

        private void SetStatus(string text)
        {
            // Invoke blocks the worker until the UI thread has set Status, so messages appear in
            // call order.
            Application.Current.Dispatcher.Invoke(
                () => Status = text);
        }

        /// <summary>
        /// Completes once the parent process has exited or was already gone, and throws
        /// TimeoutException after 30 seconds.
        /// </summary>
        private async Task WaitForParentProcess()
        {
            try
            {
                using Process process =
                    Process.GetProcessById(parentProcessId);

                bool exited = await Task.Run(
                    () => process.WaitForExit(30000));

                if (!exited)
                    throw new TimeoutException(
                        "Приложение не завершилось за 30 секунд.");
            }
            catch (ArgumentException)
            {
                // Процесс уже завершён.
            }
        }
    }
}
