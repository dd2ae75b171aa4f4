/*
 * Records one order event as a flat serializable snapshot. The constructor copies times, prices,
 * stops, lots, ticket and commission from an Order, taking open time and price for opening
 * operation types and close time, close price, balance and profit for all others. The string
 * properties then format those copied fields through Utils, Order.TypeToString and the
 * simulation-wide culture settings, so they read no live order state. The static predicates sort
 * OperationType values into opening, opening-market and closing-market sets, and the constructor
 * and ShortOpTypeStr each use one of them to pick a branch.
 */
using System;
using System.Runtime.Serialization;

namespace Trading_Simulator.model
{
    [Serializable]
    public class Operation
    {
        /// <summary>
        /// Unix time in seconds; zero means unset, and TimeStr then shows an empty string.
        /// </summary>
        public int time;
        public OperationType opType;
        public OrderType orderType;
        /// <summary>
        /// Price in integer points as Utils.PriceAsString formats it: the open price for opening
        /// operations, the close price for the rest.
        /// </summary>
        public int price;
        public int stopLoss;
        public int takeProfit;
        public int lots;
        public int ticket;
        /// <summary>
        /// Filled only for non-opening operations; these three stay zero for opens, placements and
        /// pending executions.
        /// </summary>
        public double balance;
        public double profit;
        public int pointProfit;
        /// <summary>
        /// Optional so that streams written without this field still deserialize; the hook below
        /// zeroes it first, and such streams end up with no commission.
        /// </summary>
        [OptionalField]
        public double commission;

        /// <summary>
        /// Runs before field values are read from the stream, so the zero survives only when the
        /// stream lacks the commission field.
        /// </summary>
        [OnDeserializing]
        void SetCorrectDefaults(StreamingContext sc)
        {
            commission = 0.0;
        }

        // parameterless - needed for deserialization
        public Operation()
        {
        }

        /// <summary>
        /// For serialization and part of undo
        /// </summary>
        public Operation(Order ord, OperationType operationType)
        {
            // for market orders open and close
            if (IsOpeningOperation(operationType))
            {
                time = ord.openTime;
                price = ord.openPrice;
            }
            else
            {
                // GetProfit and GetPointProfit recompute only for an open market order, so for a
                // closed or pending order they return the values already stored on it.
                time = ord.closeTime;
                price = ord.closePrice;
                balance = ord.balance;
                profit = ord.GetProfit();
                pointProfit = ord.GetPointProfit();
            }

            opType = operationType;
            orderType = ord.type;

            lots = ord.lots;
            ticket = ord.ticket;

            stopLoss = ord.stopLoss;
            takeProfit = ord.takeProfit;

            // Zero for pending order types, because Order.GetCommission returns 0 unless the order
            // is a market one.
            commission = ord.GetCommission();
        }
        public string OrderTypeStr
        {
            get
            {
                return Order.TypeToString(orderType);
            }
        }

        public string OperationTypeStr
        {
            get
            {
                return OperationTypeToString(opType);
            }
        }

        public string ShortOpTypeStr
        {
            get
            {
                // Opening, placing and executing show just the order type; closing-market types
                // get a Close prefix, and every other type, such as the delete variants, gets
                // Delete. For example, SL on a Buy gives "Close Buy".
                if (opType == OperationType.EXECUTE_PENDING || opType == OperationType.OPEN_MARKET)
                {
                    return OrderTypeStr;
                }

                if (opType == OperationType.PLACE_PENDING)
                {
                    return OrderTypeStr;
                }

                // trade closed
                if (IsClosingMarketOrderOperation(opType))
                {
                    return "Close " + OrderTypeStr;
                }

                return "Delete " + OrderTypeStr;
            }
        }

        public string TimeStr
        {
            get
            {
                if(time == 0)
                {
                    return "";
                }

                // In a custom pattern the / and : characters are culture date and time separators,
                // so the culture controls them while the field order stays day-first.
                return Utils.FromUnixTime(time).ToString("dd/MM/yyyy HH:mm:ss", Simulation.Instance.globalSettings.cultureInfo);
            }
        }

        public DateTime TimeAsDateTime
        {
            get
            {
                return Utils.FromUnixTime(time);
            }
        }

        public string LotsStr
        {
            get
            {
                
                return Utils.LotsToStr(lots);
            }
        }

        public string PriceStr
        {
            get
            {
                return Utils.PriceAsString(price);
            }
        }

        public string ProfitStr
        {
            get
            {
                return String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}", profit);
            }
        }

        public string PipsStr
        {
            get
            {
                return Utils.PointsToPipsString(pointProfit);
            }
        }

        public string CommissionStr
        {
            get
            {
                // Negated for display, so a charge of 1.40 shows as -1.40.
                return String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}", -commission);
            }
        }

        /// <summary>
        /// Covers the three types that create or place an order; the constructor relies on it to
        /// choose open-side or close-side fields.
        /// </summary>
        public static bool IsOpeningOperation(OperationType type)
        {
            return type == OperationType.OPEN_MARKET || type == OperationType.PLACE_PENDING || type == OperationType.EXECUTE_PENDING;
        }

        /// <summary>
        /// Unlike IsOpeningOperation, this leaves out PLACE_PENDING, because placing a pending
        /// order opens no market position.
        /// </summary>
        public static bool IsOpeningMarketOperation(OperationType type)
        {
            return type == OperationType.OPEN_MARKET || type == OperationType.EXECUTE_PENDING;
        }

        /// <summary>
        /// Lists the seven ways a market position ends, partial closes included; the delete types
        /// fall outside it, so ShortOpTypeStr labels them Delete.
        /// </summary>
        public static bool IsClosingMarketOrderOperation(OperationType type)
        {
            return type == OperationType.CLOSE_MARKET || type == OperationType.PARTIAL_CLOSE ||
                type == OperationType.SL || type == OperationType.STOPOUT ||
                type == OperationType.TP || type == OperationType.PARTIAL_TP ||
                type == OperationType.CLOSE_AT_END;
        }

        /// <summary>
        /// Maps each type to a user-facing reason; any value without a case yields an empty string.
        /// </summary>
        public static string OperationTypeToString(OperationType type)
        {
            switch (type)
            {
                case OperationType.CLOSE_MARKET:
                    return "Closed by user";
                case OperationType.DEL_PENDING:
                    return "Deleted by user";
                case OperationType.CLOSE_AT_END:
                    return "Closed automatically [end of simulation]";
                case OperationType.DEL_AT_END:
                    return "Deleted automatically [end of simulation]";
                case OperationType.EXECUTE_PENDING:
                    return "Executed pending order";
                case OperationType.DEL_PENDING_NO_MARGIN:
                    return "Deleted automatically [not enough free margin to execute]";
                case OperationType.DEL_PENDING_OCO:
                    return "Deleted by OCO";
                case OperationType.OPEN_MARKET:
                    return "Opened by user";
                case OperationType.PARTIAL_CLOSE:
                    return "Closed partially by user";
                case OperationType.PLACE_PENDING:
                    return "Placed by user";
                case OperationType.SL:
                    return "Closed by SL";
                case OperationType.STOPOUT:
                    return "Closed by Stop Out";
                case OperationType.TP:
                    return "Closed by TP";
                case OperationType.PARTIAL_TP:
                    return "Closed by partial TP";
                case OperationType.DEL_PENDING_NO_EQ_FOR_COMMISSION:
                    return "Deleted automatically [not enough equity to cover commission]";
                default:
                    return "";
            }
        }
    }
}
