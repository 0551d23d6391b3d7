/*
 * Wizard that fills a new Research bound as DataContext, offering the given models through a
 * column-selection control. On finish, the selected columns are stored and one case with an empty
 * string for every column name is added. Callers read the result through NewResearch, which
 * returns a clone.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Core.Model;
using Core.Model.Column;
using Core.Model.Hierarchy;
using Core.Logic;

using UI.Resources.Controls;

namespace UI.Windows.Wizards
{
	/// <summary>
	/// Interaction logic for NewResearchWizardWindow.xaml
	/// </summary>
	public partial class NewResearchWizardWindow : Window, IDisposable
	{
        private readonly Research _research = Research.CreateResearch();
        public Research NewResearch
        {
            get { return _research.Clone(); }
        }

		public NewResearchWizardWindow(IEnumerable<IExaminationModel> models)
		{
            DataContext = _research;

			InitializeComponent();

            // Assigned after InitializeComponent, since the control only exists once the markup is
            // loaded.
            ColumnsListBoxSwitch.SourceItems = new ObservableCollection<IExaminationModel>(models);
		}

        ~NewResearchWizardWindow()
        {
            Dispose(false);
        }

        #region Events

        private void AddCustomInformationButtonClick(object sender, RoutedEventArgs e)
        {
            if (TypeWatermarkTextBox.Text != string.Empty)
            {
                _research.CustomInformation.Add(new Tuple<string, string>(TypeWatermarkTextBox.Text, ContentWatermarkTextBox.Text));
            }
        }

        private void WizardFinish(object sender, RoutedEventArgs e)
        {
            _research.Columns = ColumnsListBoxSwitch.SelectedColumns;
            // An ExpandoObject viewed as a dictionary takes keys chosen at runtime. For example,
            // columns Age and Weight give a case with Age and Weight both set to an empty string.
            dynamic refCase = new ExpandoObject();
            var refCaseValues = (IDictionary<string, object>)refCase;
            foreach (ExaminationColumn column in _research.Columns)
            {
                refCaseValues[column.Name] = "";
            }

            _research.Cases.Add(refCase);
        }

        #endregion

        #region Dispose Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false and disposes nothing, so only an explicit Dispose
            // releases the column control.
            if (disposing)
            {
                ColumnsListBoxSwitch.Dispose();
            }
        }

        #endregion
    }
}
