using System;
using System.Linq;
using System.Threading;
using OptionsMatrix.DataStruct;
using OptionsMatrix.Interface;
using OptionsMatrix.ViewModels;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Models.Services.Quote;
using Stubs.Services;
using Xunit;

namespace OptionsMatrix.Tests
{
    /// <summary>
    /// The host's part is played here: the stand-in services go into the module's static properties
    /// as OnInitialized puts them (it loads a WPF type, which does not run here). One class, so the
    /// tests that share those properties run one after another.
    /// </summary>
    public class OptionsMatrixTests
    {
        const string VOLATILITY = OptionsMatrixQuoteViewModel.GREEKS_TYPE_VOLATILITY;
        readonly QuoteService quoteService = new QuoteService();
        readonly OrderService orderService = new OrderService();
        readonly SymbolInfoService symbolInfoService = new SymbolInfoService();
        readonly EventPlatform eventPlatform = new EventPlatform();
        readonly OptionsMatrixViewModel matrix;

        public OptionsMatrixTests()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            foreach (var (property, service) in new (string, object)[] { ("QuoteService", quoteService), ("OrderService", orderService),
                ("SymbolInfoService", symbolInfoService), ("m_objEventPlatformFactory", eventPlatform) })
            {
                // GetProperty finds only public properties; a renamed one gives null here and
                // SetValue throws a NullReferenceException.
                typeof(OptionsMatrixModule).GetProperty(property).SetValue(null, service);
            }
            // The store is static and outlives a test, so an earlier test's simulated position
            // would otherwise show in the new grids.
            OptionsMatrixViewModel.dict_acc_sim_position.Clear();
            // IF2701 has strikes 4000 and 4100 and IF2702 only 4000, so the two expiry rows differ
            // in size; IO is only for picking another underlying.
            symbolInfoService.AddExpiry("IF", "IF2701", new DateTime(2027, 1, 15), 4000, 4100);
            symbolInfoService.AddExpiry("IF", "IF2702", new DateTime(2027, 2, 19), 4000);
            symbolInfoService.AddExpiry("IO", "IO2701", new DateTime(2027, 1, 15), 5000);
            // Built before the pick, so its OnSymbolSelected handler is already there to fill
            // Rows.
            matrix = new OptionsMatrixViewModel();
            eventPlatform.SelectSymbol("IF");
        }

        /// <summary>
        /// Sets both fields, so one helper serves volatility and Delta or STD; a value of 20 shows
        /// as "20%" in a volatility cell.
        /// </summary>
        void Greeks(string symbol, string greeksType, double value) =>
            quoteService.PublishGreeks(symbol, new GreeksData { GreeksType = greeksType, Value = value, VolatilityString = value + "%" });

        /// <summary>
        /// The cast throws an InvalidCastException if a grid is some other IMatrixGrid.
        /// </summary>
        static string[] Symbols(IMatrixGrid grid) => ((MatrixGridViewModel)grid).Rows.Select(r => r.Symbol).ToArray();

        static MatrixRow Row(IMatrixGrid grid, string symbol) => ((MatrixGridViewModel)grid).Rows.Single(r => r.Symbol == symbol);

        /// <summary>
        /// Takes the first cell whose column currently shows that source.
        /// </summary>
        static QuoteEditCell Cell(IMatrixGrid grid, string symbol, ColumnValueSourceTypeEnum type) =>
            Row(grid, symbol).Cells.First(c => c.ColumnValueSourceType == type);

        [Fact]
        public void SelectingAnUnderlyingMakesOneRowPerExpiryAndDropsTheOldRows()
        {
            // Rows are in expiry order, so IF2701 comes before IF2702.
            Assert.Equal(new[] { "IF2701" }, Symbols(matrix.Rows[0].UnderlyingItemsSource));
            Assert.Equal(new[] { "IF2702" }, Symbols(matrix.Rows[1].UnderlyingItemsSource));
            Assert.Equal(new[] { "IF2702-C-4000" }, Symbols(matrix.Rows[1].CallItemsSource));
            Assert.Equal(new[] { "IF2702-P-4000" }, Symbols(matrix.Rows[1].PutItemsSource));

            var oldRow = matrix.Rows[0];
            eventPlatform.SelectSymbol("IO");
            Assert.Equal(new[] { "IO2701" }, Symbols(matrix.Rows.Single().UnderlyingItemsSource));
            // The old row was disposed on the second pick, so this volatility reaches neither its
            // header nor its cells.
            Greeks("IF2701", VOLATILITY, 20);
            Assert.Null(oldRow.OptionInfo.IV);
            Assert.Null(Cell(oldRow.UnderlyingItemsSource, "IF2701", ColumnValueSourceTypeEnum.Impliedvolatility).Value);

            // No options under this name, so no row is built.
            eventPlatform.SelectSymbol("NONE");
            Assert.Empty(matrix.Rows);
        }

        [Fact]
        public void ARowSplitsCallsFromPutsAndTakesOnlyTheVolatilityOfItsFutures()
        {
            var row = matrix.Rows[0];
            Assert.Equal(new[] { "IF2701-C-4000", "IF2701-C-4100" }, Symbols(row.CallItemsSource));
            Assert.Equal(new[] { "IF2701-P-4000", "IF2701-P-4100" }, Symbols(row.PutItemsSource));

            Greeks("IF2701", VOLATILITY, 20);
            Greeks("IF2702", VOLATILITY, 21);
            // IF2702's volatility belongs to the other row and Delta is not a volatility figure,
            // so neither changes this row's IV.
            Greeks("IF2701", "Delta", 22);
            Assert.Equal("20%", row.OptionInfo.IV);
            // After Dispose the row stops listening, so the next figure leaves IV at 20%.
            row.Dispose();
            Greeks("IF2701", VOLATILITY, 23);
            Assert.Equal("20%", row.OptionInfo.IV);
        }

        [Fact]
        public void InsertOrReplaceSymbolDataReplacesTheRowOfASymbol()
        {
            var grid = matrix.Rows[0].CallItemsSource;
            var oldRow = Row(grid, "IF2701-C-4000");
            // 4000 is replaced in place and 4200 added at the end; the single-symbol call takes
            // its symbol from the second argument, so a null info still replaces 4100.
            grid.InsertOrReplaceSymbolData(new[] { new SymbolInfoBase { Symbol = "IF2701-C-4000" }, new SymbolInfoBase { Symbol = "IF2701-C-4200" } });
            grid.InsertOrReplaceSymbolData(null, "IF2701-C-4100");

            Assert.Equal(new[] { "IF2701-C-4000", "IF2701-C-4100", "IF2701-C-4200" }, Symbols(grid));
            // A replaced row is a new object with new, empty cells.
            Assert.NotSame(oldRow, Row(grid, "IF2701-C-4000"));
        }

        [Fact]
        public void QuotesGreeksAndPositionsReachTheCellsOfTheirSymbolOnly()
        {
            var row = matrix.Rows[0];
            quoteService.PublishQuote("IF2701", new QuoteData { Last = 4050 });
            // The call's mid price is (50 + 54) / 2 = 52, while Last 60 shows in none of its
            // cells.
            quoteService.PublishQuote("IF2701-C-4000", new QuoteData { Last = 60, Bid = 50, Ask = 54 });
            Greeks("IF2701", "STD", 1.5);
            Greeks("IF2701-C-4000", "Delta", 0.6);
            Greeks("IF2701-C-4000", VOLATILITY, 18);
            orderService.PublishPosition(new Position { Symbol = "IF2701-P-4100", Quantity = 3 });

            Assert.Equal(4050.0, Cell(row.UnderlyingItemsSource, "IF2701", ColumnValueSourceTypeEnum.Last).Value);
            Assert.Equal(1.5, Cell(row.UnderlyingItemsSource, "IF2701", ColumnValueSourceTypeEnum.STD).Value);
            // The call grid's five cells show mid price, volatility and Delta, and the last two
            // stay empty.
            Assert.Equal(new object[] { 52.0, "18%", 0.6, null, null }, Row(row.CallItemsSource, "IF2701-C-4000").Cells.Select(c => c.Value));
            Assert.Equal(3, Cell(row.PutItemsSource, "IF2701-P-4100", ColumnValueSourceTypeEnum.Position).Value);
            // Figures for one symbol leave the other rows' cells null.
            Assert.All(Row(row.CallItemsSource, "IF2701-C-4100").Cells, cell => Assert.Null(cell.Value));
            Assert.All(Row(row.PutItemsSource, "IF2701-P-4000").Cells, cell => Assert.Null(cell.Value));
        }

        [Fact]
        public void AnEditedSimulatedPositionGoesToTheOrderServiceAndItsAnswerComesBack()
        {
            int calls = 0;
            // Added after the window and grids subscribed, so it runs last and counts each answer
            // once.
            orderService.OnSimPosition += _ => calls++;
            Cell(matrix.Rows[0].CallItemsSource, "IF2701-C-4000", ColumnValueSourceTypeEnum.Model).IntValue += 100;
            Assert.Equal(100, OptionsMatrixViewModel.dict_acc_sim_position["IF2701-C-4000"].Quantity);

            // New rows show the answered position without sending it again.
            eventPlatform.SelectSymbol("IF");
            var cell = Cell(matrix.Rows[0].CallItemsSource, "IF2701-C-4000", ColumnValueSourceTypeEnum.Model);
            Assert.Equal((100, 1), (cell.IntValue, calls));

            // What the header menu's clear item sends for each non-zero position.
            orderService.SetSimPosition("IF2701-C-4000", 0, null);
            Assert.Equal((0, 0, 2), (cell.IntValue, OptionsMatrixViewModel.dict_acc_sim_position["IF2701-C-4000"].Quantity, calls));
        }

        [Fact]
        public void ADeltaColumnSwitchedToItsIVEntryShowsTheIVFigure()
        {
            var grid = matrix.Rows[0].CallItemsSource;
            // The cast throws if the third column of the call grid is not a
            // ValueSourceChangeColumn.
            var column = (ValueSourceChangeColumn)grid.Columns[2];
            column.ColumnValueSourceType = (ColumnValueSourceTypeEnum)column.ValueSources.Single(s => s.Item1 == "CIV").Item2;
            // Delta comes first: had the column kept its source, it would stop at 0.6, since a
            // volatility figure never reaches a Delta cell.
            Greeks("IF2701-C-4000", "Delta", 0.6);
            Greeks("IF2701-C-4000", VOLATILITY, 18);

            Assert.Equal("18%", Row(grid, "IF2701-C-4000").Cells[2].Value);
        }
    }
}
