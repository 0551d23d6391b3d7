// Stand-in for the Xceed WPF toolkit's property grid (not served here): lists the selected
// object's browsable properties, each with its display name and an editor bound to it: a combo
// box offering an enum's values or those of the property's items source, a collection's items one
// a line (a list of strings edited that way), else a text box; a value that text cannot be
// converted to is only shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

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

                var row = new DockPanel();
                row.Children.Add(new TextBlock { Text = property.DisplayName, Width = 150 });
                row.Children.Add(CreateEditor(property, e.NewValue));
                grid.Items.Add(row);
            }
        }

        private static FrameworkElement CreateEditor(PropertyDescriptor property, object source)
        {
            var binding = new Binding(property.Name) { Source = source, Mode = BindingMode.TwoWay };
            var itemsSource = property.Attributes.OfType<ItemsSourceAttribute>().FirstOrDefault();
            if (!property.IsReadOnly && (itemsSource != null || property.PropertyType.IsEnum))
            {
                // The items source's values may be passed over for another typed in.
                var comboBox = new ComboBox { IsEditable = itemsSource != null };
                comboBox.ItemsSource = itemsSource != null
                    ? (IEnumerable)((IItemsSource)Activator.CreateInstance(itemsSource.Type)).GetValues()
                    : Enum.GetValues(property.PropertyType);
                comboBox.SetBinding(itemsSource != null ? ComboBox.TextProperty : Selector.SelectedItemProperty, binding);
                return comboBox;
            }

            bool readOnly;
            if (property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
            {
                // A list of strings is edited one item a line, and the edit sets a new list.
                readOnly = property.IsReadOnly || property.PropertyType != typeof(List<string>);
                binding.Converter = new LinesConverter();
            }
            else
            {
                readOnly = property.IsReadOnly || !property.Converter.CanConvertFrom(typeof(string));
            }

            var editor = new TextBox { IsReadOnly = readOnly, AcceptsReturn = binding.Converter != null };
            binding.Mode = readOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            editor.SetBinding(TextBox.TextProperty, binding);
            return editor;
        }

        /// <summary>
        /// Shows a collection's items one a line, and reads the lines back as a new list.
        /// </summary>
        private class LinesConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value == null ? string.Empty : string.Join(Environment.NewLine, ((IEnumerable)value).Cast<object>());
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return ((string)value).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }
    }
}
