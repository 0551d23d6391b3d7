using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace UI.Resources.Controls.Columns
{
    public class DataGridComboBoxSelectorColumn : DataGridTemplateColumn
    {
        /// <summary>
        /// Each cell gets its own ComboBox when edited and TextBlock otherwise, built from these
        /// templates.
        /// </summary>
        public DataGridComboBoxSelectorColumn(string header, Binding valueBinding, Binding sourceListBinding)
        {
            var editingTemplate = new DataTemplate();
            var factory1 = new FrameworkElementFactory(typeof(ComboBox));
            // The same Binding instance feeds both the ComboBox's SelectedValue and the
            // TextBlock's Text, so both templates display and write one property.
            factory1.SetBinding(Selector.SelectedValueProperty, valueBinding);
            factory1.SetBinding(ItemsControl.ItemsSourceProperty, sourceListBinding);
            editingTemplate.VisualTree = factory1;
            // Sealing freezes the template so cells can share it.
            editingTemplate.Seal();

            var cellTemplate = new DataTemplate();
            var factory2 = new FrameworkElementFactory(typeof(TextBlock));
            factory2.SetBinding(TextBlock.TextProperty, valueBinding);
            cellTemplate.VisualTree = factory2;
            cellTemplate.Seal();

            Header = header;
            CellTemplate = cellTemplate;
            CellEditingTemplate = editingTemplate;
        }
    }
}
