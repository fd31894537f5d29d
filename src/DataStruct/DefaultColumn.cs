namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// A grid column: its cells show the figures of ColumnValueSourceType under the header Title.
    /// </summary>
    public class DefaultColumn : SharedSizeGroupModel
    {
        private ColumnValueSourceTypeEnum columnValueSourceType;

        public DefaultColumn(ColumnValueSourceTypeEnum columnValueSourceType)
        {
            this.columnValueSourceType = columnValueSourceType;
            Title = columnValueSourceType.GetText();
        }

        public ColumnValueSourceTypeEnum ColumnValueSourceType
        {
            get => columnValueSourceType;
            set => SetProperty(ref columnValueSourceType, value);
        }

        public string Title { get; }

        /// <summary>
        /// "Call" or "Put" in the option grids, null in the underlying grid.
        /// </summary>
        public string CP { get; set; }
    }
}
