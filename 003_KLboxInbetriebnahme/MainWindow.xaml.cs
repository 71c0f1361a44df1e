using System.Windows;
using System.Windows.Controls;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.Steuerelemente.Picker;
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

        /// <summary>
        /// The step buttons of the schedule's time editor; the button's Tag names the part and the
        /// direction, e.g. "Minute+".
        /// </summary>
        private void Zeit_Click(object sender, RoutedEventArgs e)
        {
            ZeitprogrammEdit zp = ((MainViewModel)DataContext).SelectedZp;
            string schritt = (string)((FrameworkElement)sender).Tag;
            int[] zeit;
            if (schritt.StartsWith("Stunde"))
                zeit = MathUtil.ZpIncrementDecrementHours(zp.Stunde.ToString(), zp.Minute.ToString(), schritt.EndsWith("+"));
            else
                zeit = MathUtil.ZpIncrementDecrementMinutes(zp.Stunde.ToString(), zp.Minute.ToString(), schritt.EndsWith("+"));
            zp.Stunde = zeit[0];
            zp.Minute = zeit[1];
        }
    }
}
