namespace Core.Model.Column
{
    /// <summary>
    /// Type of a column
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Column that identifies a case (it can have unique values)
        /// </summary>
        Identifier,
        /// <summary>
        /// Column whoose value should have few and repeating values
        /// </summary>
        Keyword,
        /// <summary>
        /// Regular column
        /// </summary>
        Regular,
        /// <summary>
        /// Column whose values form a hierarchy, each refining the one to its left
        /// </summary>
        Tree,
        /// <summary>
        /// Column whose values are numbers
        /// </summary>
        Number,
        /// <summary>
        /// Column of free text
        /// </summary>
        Text,
        /// <summary>
        /// Column that describes an element of the examined system
        /// </summary>
        Element
    }
}
