/*
 * Modal editor around an Options object supplied by the caller and exposed back through the
 * Options property.
 */
using System.Windows;

using Core.Model;
using Core.Logic.Options;

using UI.Wrappers;

namespace UI.Windows
{
	/// <summary>
	/// Interaction logic OptionsWindow.xaml
	/// </summary>
	public partial class OptionsWindow : Window
	{
        public Options Options { get; private set; }

		public OptionsWindow(Options options)
		{
            Options = options;

			InitializeComponent();
		}

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // OK marks the options modified and makes ShowDialog return true. Cancel closes
            // without a result, so ShowDialog returns false.
            Options.IsModified = true;
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
	}
}
