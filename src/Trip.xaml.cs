/*
 * Code-behind for a WPF window whose constructor does nothing beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;
using System.Windows.Interop;

namespace TripTester
{
    /// <summary>
    /// Interaction logic for Trip.xaml
    /// </summary>
    public partial class Trip : Window
    {
        public Trip()
        {
            // Builds the controls declared in the paired XAML, which must happen before any of
            // them are used.
            InitializeComponent();
        }
    }
}
