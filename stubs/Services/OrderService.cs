// Stand-in for the host's order service: a simulated position is taken at once and answered
// through OnSimPosition; positions are raised as the host publishes them.
using System;
using Puzzle.Predefine.Domains.Services.Order;
using Puzzle.Predefine.Interfaces.Services.Order;

namespace Stubs.Services
{
    public class OrderService : IOrderService
    {
        public event Action<Position> OnPosition;
        public event Action<Position> OnSimPosition;

        public void SetSimPosition(string symbol, int quantity, string account) =>
            OnSimPosition?.Invoke(new Position { Symbol = symbol, Quantity = quantity });

        public void PublishPosition(Position position) => OnPosition?.Invoke(position);
    }
}
