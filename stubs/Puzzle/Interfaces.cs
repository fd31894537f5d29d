// Stand-in for the host's service contracts that the module resolves.
using System;
using System.Collections.Generic;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Domains.Menu;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Enum.Menu;
using Puzzle.Predefine.Models.Services.Quote;

namespace Puzzle.Predefine.Interfaces
{
    public interface IEventPlatformFactory
    {
        /// <summary>
        /// Raised with the underlying that the host's symbol search mask picked.
        /// </summary>
        event Action<string> OnSymbolSelected;
    }
}

namespace Puzzle.Predefine.Interfaces.Culture
{
    public interface ILanguageSupport
    {
    }
}

namespace Puzzle.Predefine.Interfaces.Menu
{
    public interface IMenuManagerFactory
    {
        string GetMainMenuName();
        IMenuManager FetchMenuManager(string menuName);
    }

    public interface IMenuManager
    {
        void UpdateMenuItem(MenuGroup group, int menuGroupItemIndex, MenuContext menuContext);
    }
}

namespace Puzzle.Predefine.Interfaces.Services.Quote
{
    public interface IQuoteService
    {
        event Action<string, GreeksData> OnGreeksData;
        event Action<string, QuoteData> OnQuoteData;
    }

    public interface ISymbolInfoService
    {
        SymbolInfoBase GetSymbolInfo(string symbol);
        IList<OptionSymbolInfo> GetOptionSymbolInfos(string underlying);
    }

    public interface IGreeksService
    {
        void InitializeVolatility();
    }
}

namespace Puzzle.Predefine.Interfaces.Services.Order
{
    public interface IOrderService
    {
        void SetSimPosition(string symbol, int quantity, string account);
        event Action<Position> OnPosition;
        event Action<Position> OnSimPosition;
    }
}
