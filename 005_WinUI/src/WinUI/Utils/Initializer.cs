/*
 * Makes sure the application's database exists at startup by opening an EfContext and creating the
 * database only when Exists reports it missing.
 */
namespace WinUI.Utils {
    using System.Windows;

    using Dal;

    using NLog;

    public static class Initializer {
        #region Public Methods and Operators

        public static void Initialize() {
            InitializeDatabase();
        }

        #endregion

        #region Methods

        private static void InitializeDatabase() {
            // The using block disposes the context on both the early return and the path through
            // Create.
            using (var ctx = new EfContext()) {
                if (ctx.Database.Exists()) {
                    return;
                }

                ctx.Database.Create();
            }
        }

        #endregion
    }
}
