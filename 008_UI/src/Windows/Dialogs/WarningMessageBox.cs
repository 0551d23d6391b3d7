using System;
using System.Windows;

namespace UI.Windows.Dialogs
{
    /// <summary>
    /// Asks the user to confirm an action with a warning.
    /// </summary>
    public class WarningMessageBox
    {
        private readonly string _caption;
        private readonly string _text;

        public WarningMessageBox(string caption, string text)
        {
            _caption = caption;
            _text = text;
        }

        /// <summary>
        /// Runs the action only when the user answers Yes.
        /// </summary>
        public void Show(Action action)
        {
            if (MessageBox.Show(_text, _caption, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                action();
            }
        }
    }
}
