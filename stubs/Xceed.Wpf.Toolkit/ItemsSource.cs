// Stand-in for the Xceed WPF toolkit's property grid items source types (not served here).
using System;
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    /// <summary>
    /// Supplies the values a property may take.
    /// </summary>
    public interface IItemsSource
    {
        ItemCollection GetValues();
    }

    public class ItemCollection : List<object>
    {
    }

    /// <summary>
    /// Names the IItemsSource type that supplies a property's values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ItemsSourceAttribute : Attribute
    {
        public ItemsSourceAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
