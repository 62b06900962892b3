namespace WinUI.Windows
{
    public partial class EditAnalysisWindow
    {
        #region Constructors and Destructors

        public EditAnalysisWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
