/*
 * Makes the module's shared services reachable from the rest of the module through static
 * properties, and registers the Options Matrix window in the main menu. When Prism calls
 * OnInitialized, it resolves the services from the container and stores them. It then asks the
 * greeks service to initialize volatility and updates the menu entry that opens OptionsMatrixView.
 * Code such as MatrixGridView reads OrderService and Logger statically, so those properties stay
 * null until OnInitialized has run. RegisterTypes adds nothing to the container.
 */
using Prism.Ioc;
using Prism.Modularity;
using Puzzle.Predefine.Interfaces.Culture;
using Puzzle.Predefine.Interfaces.Menu;
using Puzzle.Predefine.Interfaces.Services.Order;
using Puzzle.Predefine.Interfaces.Services.Quote;
using Puzzle.Interfaces.Infrastructure;
using Puzzle.Predefine.Domains.Menu;
using Puzzle.Predefine.Enum.Menu;
using OptionsMatrix.Views;
using Puzzle.Predefine.Interfaces;

namespace OptionsMatrix
{
    public class OptionsMatrixModule : IModule
    {
		public static ICommonLogs Logger
        {
            get;
            private set;
        }

		public static IEventPlatformFactory m_objEventPlatformFactory { get; private set; }

		public static ILanguageSupport LanguageSupport { get; private set; }
		public static IQuoteService QuoteService { get; private set; }
		public static IOrderService OrderService { get; private set; }
		public static ISymbolInfoService SymbolInfoService { get; private set; }
        /// <summary>
        /// Fills the static properties first, then does the volatility setup, then registers the
        /// menu item. A window opened from that menu can therefore rely on the statics already
        /// being set.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
			LanguageSupport = containerProvider.Resolve<ILanguageSupport>();
			Logger = containerProvider.Resolve<ICommonLogsFactory>().GetInstance();
			m_objEventPlatformFactory = containerProvider.Resolve<IEventPlatformFactory>();
			QuoteService = containerProvider.Resolve<IQuoteService>();
			OrderService = containerProvider.Resolve<IOrderService>();
			SymbolInfoService = containerProvider.Resolve<ISymbolInfoService>();

			containerProvider.Resolve<IGreeksService>().InitializeVolatility();
			var menuManagerFactory = containerProvider.Resolve<IMenuManagerFactory>();
			var menuManager = menuManagerFactory.FetchMenuManager(menuManagerFactory.GetMainMenuName());
			var controlName = "OptionsMatrixView";
			// The item is addressed by its group and by the enum value of OptionsMatrix cast to an
			// int. That same index goes into the context, and one control name serves as both the
			// window title and the control name.
			menuManager.UpdateMenuItem(MenuGroup.Information_Q, (int)MenuGroupItems.OptionsMatrix,
							new MenuContext()
							{
								WindowTitle = controlName,
								Group = MenuGroup.Information_Q,
								WidgetType = MenuGroupItems.OptionsMatrix,
								MenuGroupItemIndex = (int)MenuGroupItems.OptionsMatrix,
								ControlName = controlName,
								Width = 1000,
								Height = 543,
								MinWidth = 320,
								MinHeight = 320,
								RegionType = typeof(OptionsMatrixView),
								MdiChildMaskRegionType = MenuGroupItems.SearchSymbolingView.ToString(),
								EnableFilterAccount = true
							});

		}

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }
}
