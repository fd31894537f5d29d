using OptionsMatrix.ViewModels;
using Puzzle.Predefine.Domains.Services.Order;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// Every cell of a grid; only Model cells enter edit mode, and their IntValue is the simulated
    /// position of Symbol.
    /// </summary>
    public class QuoteEditCell : QuoteCell
    {
        private bool isEdit;

        public QuoteEditCell(string symbol, DefaultColumn column) : base(symbol)
        {
            Column = column;
        }

        public DefaultColumn Column { get; }

        /// <summary>
        /// Follows the column, so a column that switches its source switches its cells with it.
        /// </summary>
        public ColumnValueSourceTypeEnum ColumnValueSourceType => Column.ColumnValueSourceType;

        public bool IsEdit
        {
            get => isEdit;
            set => SetProperty(ref isEdit, value);
        }

        /// <summary>
        /// A quantity other than the order service's last answer is the user's and goes to the order
        /// service; its answer comes back here through MatrixGridViewModel and is not sent again.
        /// </summary>
        protected override void OnIntValueChanged()
        {
            if (ColumnValueSourceType != ColumnValueSourceTypeEnum.Model) return;
            if (OptionsMatrixViewModel.dict_acc_sim_position.TryGetValue(Symbol, out Position position) && position.Quantity == IntValue) return;
            OptionsMatrixModule.OrderService.SetSimPosition(Symbol, IntValue, null);
        }
    }
}
