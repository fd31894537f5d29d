// Stand-ins for the host's log, event platform (raises the symbol that the host picks), volatility
// and language support.
using System;
using Puzzle.Interfaces.Infrastructure;
using Puzzle.Predefine.Interfaces;
using Puzzle.Predefine.Interfaces.Culture;
using Puzzle.Predefine.Interfaces.Services.Quote;

namespace Stubs.Services
{
    public class CommonLogs : ICommonLogsFactory, ICommonLogs
    {
        public ICommonLogs GetInstance() => this;

        public void Debug(object sender, string message) => Console.WriteLine($"DEBUG {sender?.GetType().Name} {message}");
    }

    public class EventPlatform : IEventPlatformFactory
    {
        public event Action<string> OnSymbolSelected;

        public void SelectSymbol(string symbol) => OnSymbolSelected?.Invoke(symbol);
    }

    public class GreeksService : IGreeksService
    {
        public void InitializeVolatility()
        {
        }
    }

    public class LanguageSupport : ILanguageSupport
    {
    }
}
