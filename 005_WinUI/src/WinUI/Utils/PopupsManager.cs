/*
 * Shows Gat.Controls message boxes under one fixed title. Each call builds a new MessageBoxView
 * and takes the view model from the view's resources. It then calls Show with the buttons and icon
 * for an information notice, a yes/no question or a warning.
 */
namespace WinUI.Utils {
    #region Using Directives

    using System.Windows.Markup;

    using Gat.Controls;

    #endregion

    /// <summary>
    ///     Менеджер оповещений для WinUI
    /// </summary>
    public static class PopupMessageManager {
        #region Static Fields

        private const string DefaultTitle = "Анализы";

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Вывести информцио
        /// </summary>
        public static void Info(string text) {
            var viewModel = CreateCore();
            viewModel.Show(text, DefaultTitle, MessageBoxButton.Ok, MessageBoxImage.Information);
        }

        public static bool Question(string text) {
            var viewModel = CreateCore();
            var result = viewModel.Show(text, DefaultTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Any result other than Yes counts as false.
            return result == MessageBoxResult.Yes;
        }

        public static void Warning(string text) {
            var viewModel = CreateCore();
            viewModel.Show(text, DefaultTitle, MessageBoxButton.Ok, MessageBoxImage.Warning);
        }

        #endregion

        #region Methods

        private static MessageBoxViewModel CreateCore() {
            // Builds a new view on every call and sets the font size before the view model is
            // taken from its resources. FindResource throws if the view defines no resource with
            // the key "ViewModel".
            var view = new MessageBoxView {FontSize = 20};
            return (MessageBoxViewModel) view.FindResource("ViewModel");
        }

        #endregion
    }
}
