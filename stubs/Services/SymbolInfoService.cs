// Stand-in for the host's symbol information service: answers from the symbols that the host adds.
using System;
using System.Collections.Generic;
using System.Linq;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Interfaces.Services.Quote;

namespace Stubs.Services
{
    public class SymbolInfoService : ISymbolInfoService
    {
        private readonly Dictionary<string, SymbolInfoBase> m_dictSymbols = new Dictionary<string, SymbolInfoBase>();

        /// <summary>
        /// An expiry of underlying: its futures contract, and a call and a put a strike named
        /// futures-C-strike and futures-P-strike.
        /// </summary>
        public void AddExpiry(string underlying, string futuresSymbol, DateTime expiry, params int[] strikes)
        {
            m_dictSymbols[futuresSymbol] = new SymbolInfoBase { Symbol = futuresSymbol };
            foreach (int strike in strikes)
            {
                foreach (CallPutTypeEnum callPutType in Enum.GetValues<CallPutTypeEnum>())
                {
                    string symbol = $"{futuresSymbol}-{callPutType.ToString()[0]}-{strike}";
                    m_dictSymbols[symbol] = new OptionSymbolInfo
                    {
                        Symbol = symbol,
                        CallPutType = callPutType,
                        Underlying = underlying,
                        Expiry = expiry,
                        FuturesSymbol = futuresSymbol
                    };
                }
            }
        }

        public SymbolInfoBase GetSymbolInfo(string symbol) => m_dictSymbols.TryGetValue(symbol, out var symbolInfo) ? symbolInfo : null;

        public IList<OptionSymbolInfo> GetOptionSymbolInfos(string underlying) =>
            m_dictSymbols.Values.OfType<OptionSymbolInfo>().Where(o => o.Underlying == underlying).ToList();
    }
}
