using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;

using Core.Model;
using Core.Model.Column;

namespace UI.Resources.Controls
{
    /// <summary>
    /// Lists the columns of the models in SourceItems; the user picks a research's columns by
    /// selecting them.
    /// </summary>
    public class ColumnsSelector : ListBox, IDisposable
    {
        private ObservableCollection<IExaminationModel> _sourceItems;

        public ColumnsSelector()
        {
            SelectionMode = SelectionMode.Multiple;
        }

        /// <summary>
        /// The models whose columns are offered. The list follows changes to the collection.
        /// </summary>
        public ObservableCollection<IExaminationModel> SourceItems
        {
            get { return _sourceItems; }
            set
            {
                if (_sourceItems != null)
                {
                    _sourceItems.CollectionChanged -= SourceItemsCollectionChanged;
                }

                _sourceItems = value;
                if (_sourceItems != null)
                {
                    _sourceItems.CollectionChanged += SourceItemsCollectionChanged;
                }

                SourceItemsCollectionChanged(this, null);
            }
        }

        /// <summary>
        /// The picked columns, in the order the models list them.
        /// </summary>
        public List<ExaminationColumn> SelectedColumns
        {
            get { return Items.Cast<ExaminationColumn>().Where(column => SelectedItems.Contains(column)).ToList(); }
        }

        private void SourceItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Models hand out new column objects on every read, so they are read once here.
            ItemsSource = _sourceItems == null ? null : _sourceItems.SelectMany(model => model.Columns).ToList();
        }

        public void Dispose()
        {
            SourceItems = null;
        }
    }
}
