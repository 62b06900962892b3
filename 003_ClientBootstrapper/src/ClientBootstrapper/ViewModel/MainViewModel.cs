using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ClientBootstrapper.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Безопасно распаковывает ZIP-архив в указанный каталог.
        /// Защита от Zip Slip.
        /// </summary>
        private static void ExtractSafely(string archivePath, string destinationDirectory)
        {
            Directory.CreateDirectory(destinationDirectory);

            string destinationRoot = Path.GetFullPath(
                destinationDirectory + Path.DirectorySeparatorChar);

            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Path.GetFullPath нормализует путь, что позволяет отсечь выход за пределы каталога (Zip Slip).
                    string destinationPath = Path.GetFullPath(Path.Combine(destinationRoot, entry.FullName));

                    if (!destinationPath.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException("Пакет содержит недопустимый путь: " + entry.FullName);

                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(destinationPath);
                        continue;
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                    entry.ExtractToFile(destinationPath, overwrite: true);
                }
            }
        }

        /// <summary>
        /// Возвращает путь файла относительно корня, не завися от формы указанного корня.
        /// </summary>
        private static string GetRelativePath(string root, string path) =>
            path.Substring(Path.GetFullPath(root).Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        /// <summary>
        /// Строит путь назначения внутри корневого каталога и запрещает выход за его пределы.
        /// </summary>
        private static string GetSafeDestination(string root, string relativePath)
        {
            string fullRoot = Path.GetFullPath(root + Path.DirectorySeparatorChar);
            string destination = Path.GetFullPath(Path.Combine(fullRoot, relativePath));

            if (!destination.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Недопустимый путь назначения: " + relativePath);

            return destination;
        }

        /// <summary>
        /// Определяет служебные файлы, которые нельзя заменять во время обновления.
        /// </summary>
        private static bool IsProtectedFile(string relativePath)
        {
            string fileName = Path.GetFileName(relativePath);
            return string.Equals(fileName, "WinUI.exe.config", StringComparison.OrdinalIgnoreCase)
                || string.Equals(fileName, UpdaterExeName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Возвращает установленные файлы в исходное состояние.
        /// Файлы, созданные во время обновления, удаляются, заменённые — возвращаются из резервной копии.
        /// </summary>
        private void RollBack(IEnumerable<string> installedFiles, ISet<string> filesWithBackup, string backupDir)
        {
            foreach (string relativePath in installedFiles.Reverse())
            {
                string destination = GetSafeDestination(appDir, relativePath);

                try
                {
                    if (filesWithBackup.Contains(relativePath))
                        File.Copy(GetSafeDestination(backupDir, relativePath), destination, overwrite: true);
                    else if (File.Exists(destination))
                        File.Delete(destination);
                }
                catch
                {
                    // Откат выполняется поэлементно, чтобы повреждение одного файла не оставило остальные в неверной версии.
                }
            }
        }

        private static void TryDeleteFile(string path)
        {
            try { File.Delete(path); } catch { }
        }

        private static void TryDeleteDirectory(string path)
        {
            try { Directory.Delete(path, recursive: true); } catch { }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
