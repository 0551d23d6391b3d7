/*
 * Supplies the property grid with a fixed list of six font names to choose from, building a fresh
 * collection on each call.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Core.Logic.Options
{
    class FontNamesItemsSource : IItemsSource
    {
        public ItemCollection GetValues()
        {
            ItemCollection collection = new ItemCollection();
            collection.Add("Arial");
            collection.Add("Calibri");
            collection.Add("Segoe");
            collection.Add("Verdana");
            collection.Add("Tahoma");
            collection.Add("Times New Roman");

            return collection;
        }
    }
}
