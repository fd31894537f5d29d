// Stand-in for the host's logging contracts.
namespace Puzzle.Interfaces.Infrastructure
{
    public interface ICommonLogs
    {
        void Debug(object sender, string message);
    }

    public interface ICommonLogsFactory
    {
        ICommonLogs GetInstance();
    }
}

// The host's framework namespace; the view imports it, nothing of it is called. A namespace
// reaches another assembly only through a type in it.
namespace I4Framework
{
    internal static class Namespace
    {
    }
}
