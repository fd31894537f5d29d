// Stand-in for the host's quote service: raises the figures that the host publishes.
using System;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Interfaces.Services.Quote;
using Puzzle.Predefine.Models.Services.Quote;

namespace Stubs.Services
{
    public class QuoteService : IQuoteService
    {
        public event Action<string, GreeksData> OnGreeksData;
        public event Action<string, QuoteData> OnQuoteData;

        public void PublishGreeks(string symbol, GreeksData greeksData) => OnGreeksData?.Invoke(symbol, greeksData);

        public void PublishQuote(string symbol, QuoteData quoteData) => OnQuoteData?.Invoke(symbol, quoteData);
    }
}
