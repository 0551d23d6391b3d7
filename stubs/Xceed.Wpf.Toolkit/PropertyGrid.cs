// Stand-in for the Xceed WPF toolkit's property grid (not served here): lists the selected
// object's browsable properties, each with its display name and a text box bound to it; a value
// that text cannot be converted to, such as a list, is only shown.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyGrid : ItemsControl
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register(
            "SelectedObject", typeof(object), typeof(PropertyGrid), new PropertyMetadata(null, SelectedObjectChanged));

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        private static void SelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (PropertyGrid)d;
            grid.Items.Clear();
            if (e.NewValue == null)
            {
                return;
            }

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(e.NewValue))
            {
                if (!property.IsBrowsable)
                {
                    continue;
                }

                // A value that text cannot be converted to, such as a list, is only shown.
                var readOnly = property.IsReadOnly || !property.Converter.CanConvertFrom(typeof(string));
                var editor = new TextBox { IsReadOnly = readOnly };
                editor.SetBinding(TextBox.TextProperty, new Binding(property.Name)
                {
                    Source = e.NewValue,
                    Mode = readOnly ? BindingMode.OneWay : BindingMode.TwoWay
                });
                var row = new DockPanel();
                row.Children.Add(new TextBlock { Text = property.DisplayName, Width = 150 });
                row.Children.Add(editor);
                grid.Items.Add(row);
            }
        }
    }
}
