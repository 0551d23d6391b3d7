/*
 * Supplies a HAZOP examination model to MEF composition as an IExaminationModel, with a display
 * name and a fixed table of nine columns. The constructor receives a LocalizationManager, and both
 * Name and Columns pass stored resource keys through it each time they are read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Core.Localization;
using Core.Model;
using Core.Model.Column;

namespace Model.HAZOP
{
    [Export(typeof(IExaminationModel))]
    public class HazopModel : IExaminationModel
    {
        private const string _name = "Model.HAZOP:Strings:HAZOP";

        private readonly LocalizationManager _localizationManager;

        /// <summary>
        /// Stores resource keys rather than display text, in column order; only the third column is
        /// of Keyword type.
        /// </summary>
        private readonly IEnumerable<ExaminationColumn> _columns = new[]
                {
                    new ExaminationColumn("Model.HAZOP:Strings:Element", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Feature", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Keyword", ColumnType.Keyword),
                    new ExaminationColumn("Model.HAZOP:Strings:Deviation", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Possible_reasons", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Consequences", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Existing_safety_precautions", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Demanded_activities", ColumnType.Element),
                    new ExaminationColumn("Model.HAZOP:Strings:Responsible_person", ColumnType.Element),
                };

        [ImportingConstructor]
        public HazopModel(LocalizationManager localizationManager)
        {
            _localizationManager = localizationManager;
        }

        public string Name => _localizationManager.Localize(_name);

        /// <summary>
        /// Select is deferred, so every enumeration calls Localize again and builds new columns
        /// that keep each type, leaving the stored keys unchanged.
        /// </summary>
        public IEnumerable<ExaminationColumn> Columns => _columns
            .Select(column => new ExaminationColumn(
                _localizationManager.Localize(column.Name), column.Type));
    }
}
