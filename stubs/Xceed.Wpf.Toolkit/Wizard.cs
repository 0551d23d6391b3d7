// Stand-in for the Xceed WPF toolkit's wizard and watermark text box (not served here): plain WPF
// controls that let the program's wizards run.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit
{
    public enum WizardPageType
    {
        Exterior,
        Interior,
        Blank
    }

    public class WizardPage : ContentControl
    {
        public WizardPageType PageType { get; set; }
    }

    /// <summary>
    /// Shows its pages one under another, then a Finish button. Finishing raises Finish and closes
    /// the window with DialogResult true.
    /// </summary>
    public class Wizard : StackPanel
    {
        private readonly Button _finishButton = new Button { Content = "Finish" };

        public Wizard()
        {
            _finishButton.Click += FinishButtonClick;
        }

        public event RoutedEventHandler Finish;

        public override void EndInit()
        {
            base.EndInit();
            Children.Add(_finishButton);
        }

        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            if (Finish != null)
            {
                Finish(this, e);
            }

            Window.GetWindow(this).DialogResult = true;
        }
    }

    /// <summary>
    /// Shows its watermark as a tool tip.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        public object Watermark
        {
            get { return ToolTip; }
            set { ToolTip = value; }
        }
    }
}
