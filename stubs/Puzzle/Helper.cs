// Stand-in for the host's resource helper. The host's language files are not here, so no key is
// defined and every key answers its default text.
namespace Puzzle.Predefine.Helper
{
    public static class ResourceHelper
    {
        public static string GetResource(this string key, string defaultText) => defaultText;
    }
}
