using System.Runtime.Serialization;

namespace Core.Model.Column
{
    /// <summary>
    /// A column represents a codifier that is used to code something
    /// </summary>
    [DataContract]
    public class ExaminationColumn
    {
        #region Ctors
        /// <summary>
        /// The only constructor for this class
        /// </summary>
        /// <param name="name">name of the column</param>
        /// <param name="type">type of the column</param>
        public ExaminationColumn(string name, ColumnType type)
        {
            // Type has a private setter, so this constructor is the only place it is assigned in
            // code. Name stays writable afterwards.
            this.Type = type;
            this.Name = name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the column
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Type of the column
        /// </summary>
        [DataMember]
        public ColumnType Type { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets description string of the column
        /// </summary>
        /// <returns>the description</returns>
        public override string ToString()
        {
            // Returns Name as is, so a column with a null name gives null here.
            return Name;
        }
        #endregion
    }
}
