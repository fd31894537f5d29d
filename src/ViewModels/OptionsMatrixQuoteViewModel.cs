/*
 * Builds three matrix grids (underlying, calls and puts), fills them with symbol data and shows
 * implied volatility taken from the quote service's greeks events. The constructor captures the
 * current synchronization context, creates the grids, subscribes to OnGreeksData and then adds
 * five default columns to each grid. AddUnderlying records the futures symbol that the greeks
 * handler filters on, so only Volatility events for that symbol change OptionInfo.IV. Dispose
 * releases the grids on the captured context, unsubscribes and clears the stored symbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OptionsMatrix.DataStruct;
using OptionsMatrix.Interface;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Domains.Services.Quote;

namespace OptionsMatrix.ViewModels
{
    public class OptionsMatrixQuoteViewModel: SharedSizeGroupModel, IDisposable
    {
        /// <summary>
        /// The greeks handler compares each event's GreeksType with this value and ignores every
        /// other type.
        /// </summary>
        public const string GREEKS_TYPE_VOLATILITY = "Volatility";

        /// <summary>
        /// Captured on the constructing thread so that Dispose can run grid disposal back on that
        /// context.
        /// </summary>
        readonly SynchronizationContext synchronizationContext;

        /// <summary>
        /// Passed unchanged to each of the three grids created in the constructor.
        /// </summary>
        private int m_iUniKey;

        public OptionsMatrixViewModel optionsMatrixViewModel;
        
        public bool IsShow
        {
            get => isShow;
            set => SetProperty(ref isShow, value);
        }

        public IOptionInfo OptionInfo
        {
            get { return optionInfo; }
            set { SetProperty(ref optionInfo, value); }
        }
        
        public IMatrixGrid UnderlyingItemsSource
        {
            get => underlyingItemsSource;
            set => SetProperty(ref underlyingItemsSource, value);
        }
        public IMatrixGrid CallItemsSource
        {
            get => callItemsSource;
            set => SetProperty(ref callItemsSource, value);
        }
        public IMatrixGrid PutItemsSource
        {
            get => putItemsSource;
            set => SetProperty(ref putItemsSource, value);
        }
        
        IOptionInfo optionInfo = new OptionInfoViewModel();
        /// <summary>
        /// Written by AddUnderlying and cleared by Dispose; the greeks handler acts only on events
        /// whose symbol equals it.
        /// </summary>
        private string futuresSymbol = string.Empty;
        private bool isShow;
        private IMatrixGrid underlyingItemsSource;
        private IMatrixGrid callItemsSource;
        private IMatrixGrid putItemsSource;
        private readonly IService service;

        public OptionsMatrixQuoteViewModel(IService service, IViewParameter viewParameter, string columnSharedSizeGroup, OptionsMatrixViewModel _optionsMatrixViewModel, int iUniKey)
        {
            optionsMatrixViewModel = _optionsMatrixViewModel;
            m_iUniKey = iUniKey;

            synchronizationContext = SynchronizationContext.Current;

            ColumnSharedSizeGroup = columnSharedSizeGroup;
            UnderlyingItemsSource = new MatrixGridViewModel(viewParameter, m_iUniKey);
            CallItemsSource = new MatrixGridViewModel(viewParameter, m_iUniKey);
            PutItemsSource = new MatrixGridViewModel(viewParameter, m_iUniKey);

            this.service = service;
            // Paired with the removal in Dispose; while subscribed, the service holds a reference
            // to this instance and keeps invoking the handler.
            this.service.QuoteService.OnGreeksData += QuoteService_OnGreeksData;

            AddDefaultUnderlyingColumns(UnderlyingItemsSource);
            AddDefaultOptionColumns(CallItemsSource, "Call");
            AddDefaultOptionColumns(PutItemsSource, "Put");
        }

        /// <summary>
        /// The suffixes "01" to "05" match those in AddDefaultOptionColumns, so the same position
        /// in all three grids shares one group name. For example, with group "G", the implied
        /// volatility columns are all "G02".
        /// </summary>
        void AddDefaultUnderlyingColumns(IMatrixGrid matrixGrid)
        {
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Last) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "01" });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Impliedvolatility) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "02" });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.STD) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "03" });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Model) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "04" });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Position) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "05" });
        }

        /// <summary>
        /// The cp value, "Call" or "Put", is stamped on every column so that columns in the two
        /// option grids can be told apart.
        /// </summary>
        void AddDefaultOptionColumns(IMatrixGrid matrixGrid, string cp)
        {
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.MidPrice) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "01", CP = cp });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Impliedvolatility) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "02", CP = cp });
            // Delta is the only column built as ValueSourceChangeColumn, and it is the only one
            // given the parent view model.
            matrixGrid.Columns.Add(new ValueSourceChangeColumn(ColumnValueSourceTypeEnum.Delta, optionsMatrixViewModel) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "03", CP = cp });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Model) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "04", CP = cp });
            matrixGrid.Columns.Add(new DefaultColumn(ColumnValueSourceTypeEnum.Position) { ColumnSharedSizeGroup = ColumnSharedSizeGroup + "05", CP = cp });
        }

        #region Functions

        public void Dispose()
        {
            // Send blocks until the delegate finishes on the captured context, so the grids are
            // disposed before the unsubscribe and the symbol reset below.
            synchronizationContext.Send(_ =>
            {
                UnderlyingItemsSource.Dispose();
                CallItemsSource.Dispose();
                PutItemsSource.Dispose();
            }, null);
            service.QuoteService.OnGreeksData -= QuoteService_OnGreeksData;
            futuresSymbol = string.Empty;
        }

        public void AddUnderlying(SymbolInfoBase symbolInfoBase, string strFutureSymbol)
        {
            // Replaces any earlier symbol, so from now on the greeks handler matches only this
            // one.
            futuresSymbol = strFutureSymbol;
            UnderlyingItemsSource.InsertOrReplaceSymbolData(symbolInfoBase, strFutureSymbol);
        }

        void QuoteService_OnGreeksData(string symbol, GreeksData greeksData)
        {
            // Uses ordinal string equality, and both conditions must pass before IV is updated.
            if (futuresSymbol != symbol || greeksData.GreeksType != GREEKS_TYPE_VOLATILITY)
            {
                return;
            }
            OptionInfo.IV = greeksData.VolatilityString;
        }

        public void AddOptionSymbolInfos(IEnumerable<OptionSymbolInfo> optionSymbolInfos)
        {
            // Options are split by CallPutType, and any value other than Call or Put is dropped.
            // Each grid then receives one batch call, even when its list is empty.
            IList<SymbolInfoBase> callItems = new List<SymbolInfoBase>();
            IList<SymbolInfoBase> putItems = new List<SymbolInfoBase>();
            foreach (OptionSymbolInfo optionSymbolInfo in optionSymbolInfos)
            {
                switch (optionSymbolInfo.CallPutType)
                {
                    case CallPutTypeEnum.Call:
                        callItems.Add(optionSymbolInfo);
                        break;
                    case CallPutTypeEnum.Put:
                        putItems.Add(optionSymbolInfo);
                        break;
                }
            }
            CallItemsSource.InsertOrReplaceSymbolData(callItems);
            PutItemsSource.InsertOrReplaceSymbolData(putItems);
        }

        #endregion
    }
}
