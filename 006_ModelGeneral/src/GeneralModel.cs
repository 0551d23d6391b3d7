/*
 * Exposes an examination model through MEF as IExaminationModel, with a localized name and three
 * fixed columns: one number and two text. Keys are stored raw and passed to the injected
 * LocalizationManager on every property read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Core.Localization;
using Core.Model;
using Core.Model.Column;

namespace Model.General
{
    [Export(typeof(IExaminationModel))]
    public class GeneralModel : IExaminationModel
    {
        private const string _name = "Model.General:Strings:General";
        private readonly LocalizationManager _localizationManager;
		/// <summary>
		/// Holds localization keys, not display text.
		/// </summary>
		private readonly IEnumerable<ExaminationColumn> _columns = new ExaminationColumn[]{
			new ExaminationColumn("Model.General:Strings:Id", ColumnType.Number),
			new ExaminationColumn("Model.General:Strings:Remarks", ColumnType.Text),
			new ExaminationColumn("Model.General:Strings:Comments", ColumnType.Text)};

        [ImportingConstructor]
        public GeneralModel(LocalizationManager localizationManager)
        {
            _localizationManager = localizationManager;
        }

        public string Name
        {
            get { return _localizationManager.Localize(_name); }
        }

        public IEnumerable<ExaminationColumn> Columns
        {
            // Select is deferred, so each enumeration localizes again and yields new column
            // objects, leaving the stored keys unchanged.
            get { return _columns.Select(column => new ExaminationColumn(_localizationManager.Localize(column.Name), column.Type)); }
        }
    }
}
