/*
 * Models one options matrix window: for each underlying picked in the host's symbol search it
 * disposes its old rows and builds one OptionsMatrixQuoteViewModel per expiry, earliest expiry
 * first. It also records every simulated position answer in the static dict_acc_sim_position,
 * which Model cells read to tell the service's answers from user edits and new grids read to show
 * positions answered earlier. Dispose unsubscribes both events and disposes the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using OptionsMatrix.Interface;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Interfaces.Services.Quote;

namespace OptionsMatrix.ViewModels
{
    /// <summary>
    /// The options matrix window: one row per expiry of the underlying that the host's symbol
    /// search picks.
    /// </summary>
    public class OptionsMatrixViewModel : IService, IViewParameter, IDisposable
    {
        /// <summary>
        /// The order service's last answer for each simulated position, by symbol, for every window.
        /// </summary>
        public static Dictionary<string, Position> dict_acc_sim_position = new Dictionary<string, Position>();

        private static int m_iUniKeyCount;

        /// <summary>
        /// Interlocked keeps keys distinct when windows are built on several threads; the first
        /// window gets 1, the next 2.
        /// </summary>
        private readonly int m_iUniKey = Interlocked.Increment(ref m_iUniKeyCount);

        public OptionsMatrixViewModel()
        {
            OptionsMatrixModule.m_objEventPlatformFactory.OnSymbolSelected += EventPlatformFactory_OnSymbolSelected;
            // Subscribed here, before any grid exists, so this handler runs ahead of the grids'
            // OnSimPosition handlers and the dictionary is current when their cells compare
            // quantities.
            OptionsMatrixModule.OrderService.OnSimPosition += OrderService_OnSimPosition;
        }

        public ObservableCollection<OptionsMatrixQuoteViewModel> Rows { get; } = new ObservableCollection<OptionsMatrixQuoteViewModel>();

        public IQuoteService QuoteService => OptionsMatrixModule.QuoteService;

        public void Dispose()
        {
            OptionsMatrixModule.m_objEventPlatformFactory.OnSymbolSelected -= EventPlatformFactory_OnSymbolSelected;
            OptionsMatrixModule.OrderService.OnSimPosition -= OrderService_OnSimPosition;
            ClearRows();
        }

        void ClearRows()
        {
            foreach (OptionsMatrixQuoteViewModel row in Rows)
            {
                row.Dispose();
            }
            Rows.Clear();
        }

        void OrderService_OnSimPosition(Position position)
        {
            // A later answer overwrites the earlier one, so a quantity set back to 0 is stored as
            // 0, not removed.
            dict_acc_sim_position[position.Symbol] = position;
        }

        void EventPlatformFactory_OnSymbolSelected(string underlying)
        {
            // Old rows are disposed first, so their grids stop taking the previous underlying's
            // figures.
            ClearRows();
            // All rows share one group name per column, so the columns line up across the expiries.
            string columnSharedSizeGroup = "OptionsMatrix" + m_iUniKey + "_";
            // An underlying with no options yields no groups and leaves Rows empty; otherwise an
            // earlier expiry always comes first, whatever order the service lists its options in.
            foreach (var expiry in OptionsMatrixModule.SymbolInfoService.GetOptionSymbolInfos(underlying).GroupBy(o => o.Expiry).OrderBy(g => g.Key))
            {
                // The futures contract is read from the group's first option and taken as the one
                // for every option of that expiry.
                string futuresSymbol = expiry.First().FuturesSymbol;
                var row = new OptionsMatrixQuoteViewModel(this, this, columnSharedSizeGroup, this, m_iUniKey) { IsShow = true };
                row.AddUnderlying(OptionsMatrixModule.SymbolInfoService.GetSymbolInfo(futuresSymbol), futuresSymbol);
                row.AddOptionSymbolInfos(expiry);
                Rows.Add(row);
            }
        }
    }
}
