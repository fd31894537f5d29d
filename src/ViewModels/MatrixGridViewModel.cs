/*
 * Holds the rows of one grid in a matrix row, one MatrixRow per symbol, and fills their cells from
 * the quote and order services that the module holds statically. InsertOrReplaceSymbolData builds
 * a row's cells from Columns as they stand at that moment, so the columns must be in place before
 * rows are inserted. Every event handler goes through Fill, which picks the rows of the event's
 * symbol and, in them, the cells whose column currently shows the matching source. The constructor
 * subscribes to four events and Dispose drops the same four.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OptionsMatrix.DataStruct;
using OptionsMatrix.Interface;
using OptionsMatrix.Views;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Models.Services.Quote;

namespace OptionsMatrix.ViewModels
{
    /// <summary>
    /// One grid of a matrix row: a row per symbol, whose cells take the host's figures for that
    /// symbol by the source of their column.
    /// </summary>
    public class MatrixGridViewModel : IMatrixGrid
    {
        public MatrixGridView view;

        /// <summary>
        /// Every grid hears every symbol's events, and Fill skips symbols it has no row for.
        /// </summary>
        public MatrixGridViewModel(IViewParameter viewParameter, int iUniKey)
        {
            OptionsMatrixModule.QuoteService.OnQuoteData += QuoteService_OnQuoteData;
            OptionsMatrixModule.QuoteService.OnGreeksData += QuoteService_OnGreeksData;
            OptionsMatrixModule.OrderService.OnPosition += OrderService_OnPosition;
            OptionsMatrixModule.OrderService.OnSimPosition += OrderService_OnSimPosition;
        }

        public IList<DefaultColumn> Columns { get; } = new List<DefaultColumn>();

        public ObservableCollection<MatrixRow> Rows { get; } = new ObservableCollection<MatrixRow>();

        public void InsertOrReplaceSymbolData(SymbolInfoBase symbolInfoBase, string symbol)
        {
            // A fresh row has every cell empty; its figures come only with the next events.
            var row = new MatrixRow(symbol, Columns);
            var oldRow = Rows.FirstOrDefault(r => r.Symbol == symbol);
            // A symbol already present keeps its place in Rows, and only the first match is
            // replaced, so this method never adds a second row for a symbol.
            if (oldRow == null)
                Rows.Add(row);
            else
                Rows[Rows.IndexOf(oldRow)] = row;
            // A simulated position answered before the row existed.
            if (OptionsMatrixViewModel.dict_acc_sim_position.TryGetValue(symbol, out Position position))
                OrderService_OnSimPosition(position);
        }

        public void InsertOrReplaceSymbolData(IList<SymbolInfoBase> symbolInfos)
        {
            foreach (SymbolInfoBase symbolInfo in symbolInfos)
            {
                InsertOrReplaceSymbolData(symbolInfo, symbolInfo.Symbol);
            }
        }

        public void Dispose()
        {
            OptionsMatrixModule.QuoteService.OnQuoteData -= QuoteService_OnQuoteData;
            OptionsMatrixModule.QuoteService.OnGreeksData -= QuoteService_OnGreeksData;
            OptionsMatrixModule.OrderService.OnPosition -= OrderService_OnPosition;
            OptionsMatrixModule.OrderService.OnSimPosition -= OrderService_OnSimPosition;
        }

        void Fill(string symbol, ColumnValueSourceTypeEnum columnValueSourceType, Action<QuoteEditCell> fill)
        {
            // Selecting by the cell's current source lets a switched column take its new source's
            // figures at once.
            foreach (QuoteEditCell cell in Rows.Where(r => r.Symbol == symbol).SelectMany(r => r.Cells).Where(c => c.ColumnValueSourceType == columnValueSourceType))
            {
                fill(cell);
            }
        }

        void QuoteService_OnQuoteData(string symbol, QuoteData quoteData)
        {
            Fill(symbol, ColumnValueSourceTypeEnum.Last, cell => cell.Value = quoteData.Last);
            // Example: Bid 50 and Ask 54 give (50 + 54) / 2 = 52.
            Fill(symbol, ColumnValueSourceTypeEnum.MidPrice, cell => cell.Value = (quoteData.Bid + quoteData.Ask) / 2);
        }

        void QuoteService_OnGreeksData(string symbol, GreeksData greeksData)
        {
            // Any other greeks type falls through and changes nothing; Delta and STD equal the
            // enum names, so Enum.Parse turns them into their sources.
            switch (greeksData.GreeksType)
            {
                case OptionsMatrixQuoteViewModel.GREEKS_TYPE_VOLATILITY:
                    Fill(symbol, ColumnValueSourceTypeEnum.Impliedvolatility, cell => cell.Value = greeksData.VolatilityString);
                    break;
                case nameof(ColumnValueSourceTypeEnum.Delta):
                case nameof(ColumnValueSourceTypeEnum.STD):
                    Fill(symbol, Enum.Parse<ColumnValueSourceTypeEnum>(greeksData.GreeksType), cell => cell.Value = greeksData.Value);
                    break;
            }
        }

        void OrderService_OnPosition(Position position)
        {
            Fill(position.Symbol, ColumnValueSourceTypeEnum.Position, cell => cell.Value = position.Quantity);
        }

        void OrderService_OnSimPosition(Position position)
        {
            // Setting IntValue runs the cell's OnIntValueChanged; the window's handler, subscribed
            // before any grid, has already stored this answer in dict_acc_sim_position, so the
            // quantities match and nothing is sent back.
            Fill(position.Symbol, ColumnValueSourceTypeEnum.Model, cell => cell.IntValue = position.Quantity);
        }
    }
}
