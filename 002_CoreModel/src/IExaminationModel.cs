using System.Collections.Generic;
using Core.Model.Column;

namespace Core.Model
{
    /// <summary>
    /// Represents an examination model which can be used in an examination
    /// </summary>
    public interface IExaminationModel
    {
        /// <summary>
        /// Name of the IExaminationModel
        /// </summary>
        string Name { get; }

        /// <summary>
        /// All ExaminationColumn inside this IExaminationModel
        /// </summary>
        IEnumerable<ExaminationColumn> Columns { get; }
    }
}
