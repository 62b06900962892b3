/*
 * Holds the default server address and the affiliate constants. It also checks whether the machine
 * is in a given network domain, and turns a server address typed by a user into a service URL.
 * NormalizeServerAddress expands only a bare host or a host:port value. A full URI or any other
 * string is returned unchanged.
 */
namespace WinUI.Utils {
    #region Using Directives

    using System;
    using System.Net.NetworkInformation;
    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    ///     Предустанвоки подключения.
    /// </summary>
    public static class ConnectionPresets {
        #region Fields

        /// <summary>
        /// Matches only letters, digits, dots and hyphens, with an optional numeric port. Anything
        /// that contains a slash, a space or a scheme fails it.
        /// </summary>
        private static readonly Regex hostPattern = new Regex(
            @"^[A-Za-z0-9.\-]+(:\d+)?$",
            RegexOptions.Compiled);

        #endregion

        #region Properties

        /// <summary>
        ///     Получает адрес сервера.
        /// </summary>
        public const string DefaultServerAddress = "192.168.1.16";

        public const string FenvaNorAffiliateName = "Альфа";
        public static readonly Guid FenvaNorAffiliateId = Guid.Parse("F342433E-F36B-1410-8C39-003A037DDCB7");
        public const string FenvaNorDomain = "fenvanor.example";

        #endregion

        #region Methods

        /// <summary>
        /// Это домен клиники.
        /// </summary>
        public static bool IsFenvaNorDomain() {
            // Reads the machine's domain name and compares it with the constant domain, ignoring
            // case. Any exception from the lookup is caught and reported as false.
            try {
                return string.Equals(IPGlobalProperties.GetIPGlobalProperties().DomainName, FenvaNorDomain, StringComparison.OrdinalIgnoreCase);
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Нормализованный адрес сервера.
        /// </summary>
        public static string NormalizeServerAddress(string address) {
            address = (address ?? string.Empty).Trim();

            // Null, empty and whitespace-only input all reach this point as an empty string and
            // fall back to DefaultServerAddress before the other checks.
            if (address.Length == 0) {
                address = DefaultServerAddress;
            }

            if (address.Contains("://") && Uri.IsWellFormedUriString(address, UriKind.Absolute)) {
                return address;
            }

            if (!hostPattern.IsMatch(address)) {
                return address;
            }

            return address.Contains(":") ? "http://" + address + "/andro" : "http://" + address + ":22133/andro";
        }

        #endregion
    }
}
