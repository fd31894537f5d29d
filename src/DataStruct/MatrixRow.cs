using System.Collections.Generic;
using System.Linq;
using OptionsMatrix.Interface;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// A row of a grid: its symbol and one cell per column, in the columns' order.
    /// </summary>
    public class MatrixRow : IRow
    {
        public MatrixRow(string symbol, IEnumerable<DefaultColumn> columns)
        {
            Symbol = symbol;
            Cells = columns.Select(column => new QuoteEditCell(symbol, column)).ToList();
        }

        public string Symbol { get; }

        public IList<QuoteEditCell> Cells { get; }
    }
}
