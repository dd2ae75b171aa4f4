/*
 * Groups pending orders so that once any of them becomes a market order, the rest can be deleted.
 * IsTriggered reports a filled member and prunes closed ones. DeleteRemainingOrders removes the
 * pending rest through the simulation. MatchOrdersAfterDeserialization swaps deserialized copies
 * for the simulation's live orders, found by ticket.
 */
using System;
using System.Collections.Generic;
using Trading_Simulator.userActions;

namespace Trading_Simulator.model
{
    [Serializable]
    public class OCOGroup
    {
        private List<Order> ocoOrders = new List<Order>();
        private int groupId = 1;
        
        public OCOGroup()
        {
        }
        
        public OCOGroup(int id)
        {
            groupId = id;
        }
        
        public int GroupId
        {
            get { return groupId; }
        }
        
        public int GroupSize
        {
            get { return ocoOrders.Count; }
        }
        
        /// <summary>
        /// Ignores duplicates and, unlike AddOrRemoveOrder, records no user action.
        /// </summary>
        public void AddOrder(Order ord)
        {
            if (!ocoOrders.Contains(ord))
            {
                ocoOrders.Add(ord);
            }
        }
        
        public void RemoveOrder(Order ord)
        {
            ocoOrders.Remove(ord);
        }
        
        /// <summary>
        /// Toggles membership and records the change as a user action carrying the last tick and
        /// the order's ticket.
        /// </summary>
        public void AddOrRemoveOrder(Order ord)
        {
            if (ocoOrders.Contains(ord))
            {
                ocoOrders.Remove(ord);
            }
            else
            {
                ocoOrders.Add(ord);
            }
            
            Simulation sim = Simulation.Instance;
            UserAction act = new AddRemoveOCOAction(sim.LastTick, ord.ticket);
            sim.AddUserAction(act);
        }
        
        public bool ContainsOrder(Order ord)
        {
            return ocoOrders.Contains(ord);
        }
        
        public bool IsTriggered()
        {
            // Scans from the end so RemoveAt does not shift unvisited items. It returns at the
            // first market order found, so closed orders earlier in the list stay until a later
            // call.
            for (int i=ocoOrders.Count - 1; i>=0; i--)
            {
                if (ocoOrders[i].IsMarket)
                {
                    return true;
                }
                if (ocoOrders[i].IsClosed)
                {
                    ocoOrders.RemoveAt(i);
                }
            }
            return false;
        }
        
        public void DeleteRemainingOrders()
        {
            Simulation sim = Simulation.Instance;
            for (int i=ocoOrders.Count - 1; i>=0; i--)
            {
                if (!ocoOrders[i].IsMarket && !ocoOrders[i].IsClosed)
                {
                    // Only pending members are deleted through the simulation; market and closed
                    // ones are just dropped by the Clear below.
                    sim.DeletePendingOrder(ocoOrders[i], OperationType.DEL_PENDING_OCO);
                }
            }
            ocoOrders.Clear();
        }
        
        public void MatchOrdersAfterDeserialization()
        {
            Simulation sim = Simulation.Instance;
            for (int i=ocoOrders.Count - 1; i>=0; i--)
            {
                Order ord = sim.FindOrder(ocoOrders[i].ticket);
                // Only orders still pending in the simulation replace their copies; other entries
                // keep the deserialized object.
                if (ord != null && !ord.IsMarket && !ord.IsClosed)
                {
                    ocoOrders[i] = ord;
                }
            }
        }
    }
}
