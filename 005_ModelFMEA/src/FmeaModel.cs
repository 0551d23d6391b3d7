/*
 * Exposes an FMEA examination model to MEF as an IExaminationModel, giving it a localized name and
 * five tree-type columns. Both the name and the column headers are kept as localization keys and
 * are only turned into text by the injected LocalizationManager when a property is read, so the
 * text follows whatever the manager returns at that moment.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Core.Localization;
using Core.Model;
using Core.Model.Column;

namespace Model.FMEA
{
    /// <summary>
    /// Exported under the interface contract, so importers of IExaminationModel find it, not
    /// importers of FmeaModel.
    /// </summary>
    [Export(typeof (IExaminationModel))]
    public class FmeaModel : IExaminationModel
    {
        private const string _name = "Model.FMEA:Strings:FMEA";
        private readonly LocalizationManager _localizationManager;

        /// <summary>
        /// These hold keys rather than display text, and their order is the column order that
        /// Columns yields.
        /// </summary>
        private readonly IEnumerable<ExaminationColumn> _columns = new[]
                                                                       {
                                                                           new ExaminationColumn(
                                                                               "Model.FMEA:Strings:Object",
                                                                               ColumnType.Tree),
                                                                           new ExaminationColumn(
                                                                               "Model.FMEA:Strings:Component",
                                                                               ColumnType.Tree),
                                                                           new ExaminationColumn(
                                                                               "Model.FMEA:Strings:Failure_mode",
                                                                               ColumnType.Tree),
                                                                           new ExaminationColumn(
                                                                               "Model.FMEA:Strings:Failure_effect",
                                                                               ColumnType.Tree),
                                                                           new ExaminationColumn(
                                                                               "Model.FMEA:Strings:Failure_detection_method",
                                                                               ColumnType.Tree)
                                                                       };

        [ImportingConstructor]
        public FmeaModel(LocalizationManager localizationManager)
        {
            _localizationManager = localizationManager;
        }

        public string Name
        {
            // Localized on every read, nothing is cached.
            get { return _localizationManager.Localize(_name); }
        }

        public IEnumerable<ExaminationColumn> Columns
        {
            get
            {
                // Select is lazy, so keys are localized only when the caller enumerates, and each
                // enumeration creates new columns with the Type copied over, leaving the stored
                // key columns unchanged.
                return _columns.Select(column => new ExaminationColumn(_localizationManager.Localize(column.Name),
                                                                       column.Type));
            }
        }
    }
}
