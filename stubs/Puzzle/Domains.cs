// Stand-in for the host's domain types that the module reads.
using System;

namespace Puzzle.Predefine.Domains
{
    public class SymbolInfoBase
    {
        public string Symbol { get; set; }
    }

    public class OptionSymbolInfo : SymbolInfoBase
    {
        public Services.Quote.CallPutTypeEnum CallPutType { get; set; }
        public string Underlying { get; set; }
        public DateTime Expiry { get; set; }
        /// <summary>
        /// The futures contract that this expiry's options are written on.
        /// </summary>
        public string FuturesSymbol { get; set; }
    }
}

namespace Puzzle.Predefine.Domains.Services.Quote
{
    public enum CallPutTypeEnum
    {
        Call,
        Put
    }

    public class GreeksData
    {
        public string GreeksType { get; set; }
        public string VolatilityString { get; set; }
        public double Value { get; set; }
    }
}

namespace Puzzle.Predefine.Models.Services.Quote
{
    public class QuoteData
    {
        public double Last { get; set; }
        public double Bid { get; set; }
        public double Ask { get; set; }
    }
}

namespace Puzzle.Predefine.Domains.Services.Order
{
    public class Position
    {
        public string Symbol { get; set; }
        public int Quantity { get; set; }
    }
}
