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
        Regular
    }
}
