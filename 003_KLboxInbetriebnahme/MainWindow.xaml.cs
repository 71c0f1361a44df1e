using System.Windows;
using System.Windows.Controls;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;

namespace KLboxInbetriebnahme
{
    /// <summary>
    /// The one window of the app. MainViewModel drives it; the window shows the screen on top of
    /// the view model's stack and the Back, Home and OK buttons.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
        }

        /// <summary>
        /// A click on an entry of a list makes it the selection; the button's command, which runs
        /// after the click, then opens it with "Edit".
        /// </summary>
        private void Eintrag_Click(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).SelectedParameter = (ParameterBase)((FrameworkElement)sender).DataContext;
        }

        /// <summary>
        /// Text typed into an editor can change whether OK is offered, so the view model is asked
        /// again.
        /// </summary>
        private void Eingabe_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((MainViewModel)DataContext).EditParameterCommand.Execute("HasOkButtonVisibilityChanged");
        }
    }
}
