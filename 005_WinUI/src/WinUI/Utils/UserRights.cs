/*
 * Answers permission checks from the role of App.CurrentUser, read again on every property access
 * so a change of user takes effect at once. Each Can property grants access to exactly the Admin
 * and SuperAdmin roles, and any other role gets false.
 */
namespace WinUI.Utils {
    using Dal.Enums;

    public static class UserRights {
        #region Public Properties

        public static bool CanEditAnalyses {
            get {
                return IsAdmin || IsSuperAdmin;
            }
        }

        public static bool CanRemoveAnalyses {
            get {
                return IsAdmin || IsSuperAdmin;
            }
        }

        public static bool CanRemovePatients {
            get {
                return IsAdmin || IsSuperAdmin;
            }
        }

        public static bool CanSavePatients {
            get {
                return IsAdmin || IsSuperAdmin;
            }
        }

        /// <summary>
        /// App.CurrentUser must be set before any property here is read, since its Role is
        /// dereferenced directly.
        /// </summary>
        public static bool IsAdmin {
            get {
                return App.CurrentUser.Role == Role.Admin;
            }
        }

        public static bool IsSuperAdmin {
            get {
                return App.CurrentUser.Role == Role.SuperAdmin;
            }
        }

        #endregion
    }
}
