/*
 * Sends the full order list: the opcode, the count and an after-rewind flag. Then, for each order,
 * it sends the ticket, open and close price, open and close time, lots, stop loss, take profit,
 * type and current profit.
 */
using System;
using System.Collections.Generic;
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class UpdateOrdersMessage : PipeMessage
    {
        public UpdateOrdersMessage(List<Order> orders, bool afterRewind = false) : base(RequiredBufferSize(orders))
        {
            Add((int)OP.UPDATE_ORDERS);
            Add(orders.Count);
            Add(afterRewind ? 1 : 0);
            foreach (Order ord in orders)
            {
                Add(ord.ticket);
                Add(ord.openPrice);
                Add(ord.closePrice);
                Add(ord.openTime);
                Add(ord.closeTime);
                Add(ord.lots);
                Add(ord.stopLoss);
                Add(ord.takeProfit);
                Add((int)ord.type);
                Add(ord.GetProfit());
            }
        }
        
        /// <summary>
        /// Gives 50 bytes per order plus 20; e.g. 3 orders reserve 170 bytes.
        /// </summary>
        private static int RequiredBufferSize(List<Order> orders)
        {
            // assuming that 50 bytes are more than enough for one order
            return orders.Count*50 + 20;
        }
    }
}
