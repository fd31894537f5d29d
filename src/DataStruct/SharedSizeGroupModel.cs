using Prism.Mvvm;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// Columns that hold the same SharedSizeGroup name keep one width inside a shared size scope.
    /// </summary>
    public class SharedSizeGroupModel : BindableBase
    {
        private string columnSharedSizeGroup;

        public string ColumnSharedSizeGroup
        {
            get => columnSharedSizeGroup;
            set => SetProperty(ref columnSharedSizeGroup, value);
        }
    }
}
