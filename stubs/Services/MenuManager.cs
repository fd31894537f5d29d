// Stand-in for the host's menu: one main menu that keeps each entry it is given.
using System.Collections.Generic;
using Puzzle.Predefine.Domains.Menu;
using Puzzle.Predefine.Enum.Menu;
using Puzzle.Predefine.Interfaces.Menu;

namespace Stubs.Services
{
    public class MenuManager : IMenuManagerFactory, IMenuManager
    {
        public Dictionary<(MenuGroup, int), MenuContext> MenuItems { get; } = new Dictionary<(MenuGroup, int), MenuContext>();

        public string GetMainMenuName() => "MainMenu";

        public IMenuManager FetchMenuManager(string menuName) => this;

        public void UpdateMenuItem(MenuGroup group, int menuGroupItemIndex, MenuContext menuContext) =>
            MenuItems[(group, menuGroupItemIndex)] = menuContext;
    }
}
