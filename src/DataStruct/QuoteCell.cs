using Prism.Mvvm;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// One cell of a row: Value is the figure it shows; a Model cell shows its quantity, IntValue.
    /// </summary>
    public class QuoteCell : BindableBase
    {
        private object value;
        private int intValue;

        public QuoteCell(string symbol)
        {
            Symbol = symbol;
        }

        public string Symbol { get; }

        public object Value
        {
            get => value;
            set => SetProperty(ref this.value, value);
        }

        public int IntValue
        {
            get => intValue;
            set
            {
                if (!SetProperty(ref intValue, value)) return;
                Value = value;
                OnIntValueChanged();
            }
        }

        protected virtual void OnIntValueChanged()
        {
        }
    }
}
