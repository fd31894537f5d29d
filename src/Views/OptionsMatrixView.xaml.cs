using System.Windows;
using System.Windows.Controls;
using OptionsMatrix.ViewModels;

namespace OptionsMatrix.Views
{
    /// <summary>
    /// The window that the module's menu entry opens; its rows come from the host's symbol search.
    /// </summary>
    public partial class OptionsMatrixView : UserControl
    {
        public OptionsMatrixView()
        {
            InitializeComponent();
            DataContext = new OptionsMatrixViewModel();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as OptionsMatrixViewModel)?.Dispose();
        }
    }
}
