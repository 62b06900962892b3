/*
 * Asks a release server for its latest release and decides whether this build should update, then
 * downloads and verifies the package. CheckAsync parses the release tag, compares it with the
 * assembly version, finds the zip asset and its SHA-256 file, and returns an UpdateInfo only when
 * every check passes. Any failure yields null. DownloadAsync takes that UpdateInfo, writes to a
 * temporary file, checks the hash against the expected value and only then moves the file into
 * place.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace WinUI.Services
{
    /// <summary>
    /// Built only by CheckAsync; Version holds the raw release tag, and Sha256 is 64 hex characters
    /// in the case the server sent.
    /// </summary>
    public class UpdateInfo
    {
        public string Version { get; set; }

        public string DownloadUrl { get; set; }

        public string Sha256 { get; set; }
    }

    public static class UpdateChecker
    {
        #region Определение репозитория

        private const string GiteaUrl = "https://gitea.nortevo.ru";
        private const string GiteaOwner = "valmetec";
        private const string GiteaRepo = "MedCodeAndrologyReleases";
        private const string AssetPrefix = "andrology-";

        #endregion


        #region Текущая версия приложения

        // Берём только Major.Minor.Build, Revision игнорируем.
        private static readonly Version CurrentVersion;

        static UpdateChecker()
        {
            var asm = Assembly.GetExecutingAssembly();
            var v = asm.GetName().Version;
            CurrentVersion = new Version(v.Major, v.Minor, v.Build);
        }

        #endregion


        #region CheckAsync

        /// <summary>
        /// Проверяет наличие обновления на Gitea. Возвращает null, если версия не новее
        /// или нет подходящего ассета. Ошибка сети — fail-silent: возвращает null.
        /// </summary>
        public static async Task<UpdateInfo> CheckAsync()
        {
            try
            {
                var url = $"{GiteaUrl}/api/v1/repos/{GiteaOwner}/{GiteaRepo}/releases/latest";
                string json;
                using (var wc = new WebClient())
                {
                    var downloadTask = wc.DownloadStringTaskAsync(url);
                    // If the request takes longer than 10000 ms, null is returned without awaiting
                    // the request.
                    if (await Task.WhenAny(downloadTask, Task.Delay(10000)) != downloadTask)
                    {
                        return null;
                    }
                    json = await downloadTask;
                }

                var release = JsonConvert.DeserializeObject<GiteaRelease>(json);
                if (release?.TagName == null)
                {
                    return null;
                }

                // Тэг "v1.0.7" → парсим версию
                if (!Version.TryParse(release.TagName.TrimStart('v'), out var remote))
                {
                    return null;
                }

                // Equal or older remote versions produce no update.
                if (remote <= CurrentVersion)
                {
                    return null;
                }

                // Ищем ассет с ожидаемым именем: andrology-<тэг>.zip
                var expectedAssetName = AssetPrefix + release.TagName + ".zip";
                // For tag "v1.0.7" this looks for "andrology-v1.0.7.zip" and, below,
                // "andrology-v1.0.7.zip.sha256", ignoring case.
                var asset = release.Assets?
                    .FirstOrDefault(a => string.Equals(a.Name, expectedAssetName, StringComparison.OrdinalIgnoreCase));
                var sidecar = release.Assets?
                    .FirstOrDefault(a => string.Equals(a.Name, expectedAssetName + ".sha256", StringComparison.OrdinalIgnoreCase));

                var downloadUrl = asset?.BrowserDownloadUrl;
                if (string.IsNullOrEmpty(downloadUrl))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(sidecar?.BrowserDownloadUrl))
                {
                    return null;
                }
                // Both links must be HTTPS on the same host as the base URL.
                if (!IsTrustedDownloadUrl(downloadUrl) || !IsTrustedDownloadUrl(sidecar.BrowserDownloadUrl))
                {
                    return null;
                }

                string sha256;
                using (var wc = new WebClient())
                {
                    // The hash file's body must be exactly 64 hex characters after trimming, so
                    // content with a file name after the hash is rejected.
                    sha256 = (await wc.DownloadStringTaskAsync(sidecar.BrowserDownloadUrl)).Trim();
                }

                if (sha256.Length != 64 || sha256.Any(character => !Uri.IsHexDigit(character)))
                {
                    return null;
                }

                return new UpdateInfo
                {
                    Version = release.TagName,
                    DownloadUrl = downloadUrl,
                    Sha256 = sha256
                };
            }
            catch
            {
                // Network, JSON and parsing errors all fall here, so callers cannot tell failure
                // from "no update".
                return null;
            }
        }

        #endregion


        #region DownloadAsync

        /// <summary>
        /// Скачивает пакет обновления в указанный путь. Перед скачиванием удаляет старый
        /// .partial-файл, если он существует.
        /// </summary>
        public static async Task DownloadAsync(UpdateInfo update, string destPath)
        {
            // Downloading to a side file keeps a previous package at destPath untouched until the
            // new one is verified.
            var partialPath = destPath + ".partial";
            TryDelete(partialPath);
            using (var wc = new WebClient())
            {
                // Errors from the download propagate to the caller, and the partial file may
                // remain.
                await wc.DownloadFileTaskAsync(update.DownloadUrl, partialPath);
            }

            var hash = ComputeSha256(partialPath);
            // ComputeSha256 returns upper-case hex while the hash file may be lower-case, hence
            // the case-insensitive comparison.
            if (!string.Equals(hash, update.Sha256, StringComparison.OrdinalIgnoreCase))
            {
                TryDelete(partialPath);
                throw new InvalidDataException("Контрольная сумма пакета обновления не совпадает.");
            }

            // File.Move throws if the target exists, so it is removed first; if that deletion
            // silently fails, Move throws.
            TryDelete(destPath);
            File.Move(partialPath, destPath);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Returns false for relative or malformed URLs instead of throwing.
        /// </summary>
        private static bool IsTrustedDownloadUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return false;
            }

            return string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                && string.Equals(uri.Host, new Uri(GiteaUrl).Host, StringComparison.OrdinalIgnoreCase);
        }

        private static string ComputeSha256(string path)
        {
            using (var stream = File.OpenRead(path))
            using (var sha = SHA256.Create())
            {
                // BitConverter yields pairs like "AB-CD"; removing dashes leaves 64 upper-case hex
                // characters.
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        private static void TryDelete(string path)
        {
            // All errors are swallowed; callers that need the file gone rely on a later step
            // failing.
            try { File.Delete(path); } catch { }
        }

        #endregion


        #region Вложенные классы десериализации API

        /// <summary>
        /// Maps only tag_name and the assets list from the release JSON; other fields are ignored.
        /// </summary>
        private class GiteaRelease
        {
            [JsonProperty("tag_name")]
            public string TagName { get; set; }

            [JsonProperty("assets")]
            public GiteaAsset[] Assets { get; set; }
        }

        private class GiteaAsset
        {
            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("browser_download_url")]
            public string BrowserDownloadUrl { get; set; }
        }

        #endregion
    }
}
