using System;
using System.Collections.Generic;
using OptionsMatrix.ViewModels;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// A column whose header is a ComboBox of sources; picking one sets ColumnValueSourceType, so
    /// the column's cells show that source's figures from then on.
    /// </summary>
    public class ValueSourceChangeColumn : DefaultColumn
    {
        public ValueSourceChangeColumn(ColumnValueSourceTypeEnum columnValueSourceType, OptionsMatrixViewModel optionsMatrixViewModel)
            : base(columnValueSourceType)
        {
            // Each column has a list of its own, because MatrixGridView drops "PIV" from the call
            // grid's list and "CIV" from the others' in place.
            ValueSources = new List<Tuple<string, object>>
            {
                Tuple.Create<string, object>(Title, columnValueSourceType),
                Tuple.Create<string, object>("CIV", ColumnValueSourceTypeEnum.Impliedvolatility),
                Tuple.Create<string, object>("PIV", ColumnValueSourceTypeEnum.Impliedvolatility)
            };
        }

        public List<Tuple<string, object>> ValueSources { get; }
    }
}
