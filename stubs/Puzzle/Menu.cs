// Stand-in for the host's main menu entry types.
using System;
using Puzzle.Predefine.Enum.Menu;

namespace Puzzle.Predefine.Enum.Menu
{
    public enum MenuGroup
    {
        Information_Q
    }

    public enum MenuGroupItems
    {
        OptionsMatrix,
        SearchSymbolingView
    }
}

namespace Puzzle.Predefine.Domains.Menu
{
    public class MenuContext
    {
        public string WindowTitle { get; set; }
        public MenuGroup Group { get; set; }
        public MenuGroupItems WidgetType { get; set; }
        public int MenuGroupItemIndex { get; set; }
        public string ControlName { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double MinWidth { get; set; }
        public double MinHeight { get; set; }
        public Type RegionType { get; set; }
        public string MdiChildMaskRegionType { get; set; }
        public bool EnableFilterAccount { get; set; }
    }
}
