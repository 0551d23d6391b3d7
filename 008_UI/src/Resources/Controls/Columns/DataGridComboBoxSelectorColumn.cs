/*
 * Builds a DataGrid column that shows a cell's value as plain text and swaps in a combo box while
 * the cell is edited. One value binding feeds both the TextBlock text and the combo box's selected
 * value, and a second binding supplies the list of choices.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace UI.Resources.Controls.Columns
{
    public class DataGridComboBoxSelectorColumn : DataGridTemplateColumn
    {
        public DataGridComboBoxSelectorColumn(string header, Binding valueBinding, Binding sourceListBinding)
        {
            var editingTemplate = new DataTemplate();
            var comboBoxFactory = new FrameworkElementFactory(typeof(ComboBox));
            comboBoxFactory.SetBinding(Selector.SelectedValueProperty, valueBinding);
            comboBoxFactory.SetBinding(ItemsControl.ItemsSourceProperty, sourceListBinding);
            editingTemplate.VisualTree = comboBoxFactory;
            // Sealing makes the template read-only so it can be shared by every cell in the
            // column.
            editingTemplate.Seal();

            var cellTemplate = new DataTemplate();
            var textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            textBlockFactory.SetBinding(TextBlock.TextProperty, valueBinding);
            cellTemplate.VisualTree = textBlockFactory;
            cellTemplate.Seal();

            Header = header;
            // The normal template shows only text, so the choice list is bound just while editing.
            CellTemplate = cellTemplate;
            CellEditingTemplate = editingTemplate;
        }
    }
}
