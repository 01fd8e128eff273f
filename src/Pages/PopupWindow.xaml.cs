using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TeamTelemetry_F1_2021.Pages
{
    /// <summary>
    /// A message for a Popup (its Child): the caller fills lb_popupHead and lb_popupContent; the close button closes the Popup.
    /// </summary>
    public partial class PopupWindow : UserControl
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            if (Parent is Popup popup) popup.IsOpen = false;
        }
    }
}
