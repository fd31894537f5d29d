using OptionsMatrix.Interface;
using Prism.Mvvm;

namespace OptionsMatrix.ViewModels
{
    /// <summary>
    /// The figures of an expiry shown in its row header: IV is the volatility of its futures contract.
    /// </summary>
    public class OptionInfoViewModel : BindableBase, IOptionInfo
    {
        private string iv;

        public string IV
        {
            get => iv;
            set => SetProperty(ref iv, value);
        }
    }
}
