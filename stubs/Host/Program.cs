// Stand-in for the host program: registers the stand-in services, adds the symbols of one
// underlying, starts the module, opens its menu entry and publishes figures for its symbols.
using System;
using System.Linq;
using System.Windows;
using OptionsMatrix;
using Puzzle.Predefine.Domains.Menu;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Enum.Menu;
using Puzzle.Predefine.Models.Services.Quote;
using Stubs.Services;

namespace Stubs.Host
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var quoteService = new QuoteService();
            var orderService = new OrderService();
            var symbolInfoService = new SymbolInfoService();
            var eventPlatform = new EventPlatform();
            var menuManager = new MenuManager();
            var container = new Container();
            foreach (object service in new object[] { quoteService, orderService, symbolInfoService, eventPlatform, menuManager, new CommonLogs(), new GreeksService(), new LanguageSupport() })
            {
                container.RegisterInstance(service);
            }
            symbolInfoService.AddExpiry("IF", "IF2701", new DateTime(2027, 1, 15), 3900, 4000, 4100);
            symbolInfoService.AddExpiry("IF", "IF2702", new DateTime(2027, 2, 19), 3900, 4000, 4100);

            var module = new OptionsMatrixModule();
            module.RegisterTypes(container);
            module.OnInitialized(container);

            MenuContext menuContext = menuManager.MenuItems[(MenuGroup.Information_Q, (int)MenuGroupItems.OptionsMatrix)];
            var window = new Window
            {
                Title = menuContext.WindowTitle,
                Width = menuContext.Width,
                Height = menuContext.Height,
                MinWidth = menuContext.MinWidth,
                MinHeight = menuContext.MinHeight,
                Content = Activator.CreateInstance(menuContext.RegionType)
            };
            window.Loaded += (sender, e) =>
            {
                // The symbol search mask's part: the picked underlying.
                string underlying = args.FirstOrDefault() ?? "IF";
                eventPlatform.SelectSymbol(underlying);
                var symbols = symbolInfoService.GetOptionSymbolInfos(underlying).SelectMany(o => new[] { o.FuturesSymbol, o.Symbol }).Distinct().ToList();
                for (int i = 0; i < symbols.Count; i++)
                {
                    quoteService.PublishQuote(symbols[i], new QuoteData { Last = 40 + i, Bid = 39.5 + i, Ask = 40.5 + i });
                    quoteService.PublishGreeks(symbols[i], new GreeksData { GreeksType = "Volatility", VolatilityString = 18 + i * 0.1 + "%" });
                    quoteService.PublishGreeks(symbols[i], new GreeksData { GreeksType = "Delta", Value = 0.5 - i * 0.01 });
                    quoteService.PublishGreeks(symbols[i], new GreeksData { GreeksType = "STD", Value = 1.2 });
                }
                orderService.PublishPosition(new Position { Symbol = symbols.Last(), Quantity = 2 });
            };
            new Application().Run(window);
        }
    }
}
