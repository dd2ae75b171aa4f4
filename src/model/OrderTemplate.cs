/*
 * Holds the settings of a named order template and converts them to and from one pipe-separated
 * line. SaveToString writes fourteen fields in a fixed order, and LoadFromString reads them back
 * by position, so the two must change together. Lines with only the first ten fields still load,
 * with an empty comment and all three flags false. Templates display and sort by name.
 */
using System;
using System.Linq;
using Trading_Simulator.model;

namespace Trading_Simulator.model
{
    public class OrderTemplate : IComparable<OrderTemplate>
    {
        /// <summary>
        /// Fields 0 to 9 (name through beTo) are mandatory, and a line with fewer is rejected
        /// before any parsing starts.
        /// </summary>
        private static readonly int REQUIRED_COUNT_OF_FIELDS = 10;
        public String comment = "";
        public String name;
        public TRADE_SIZE_MODE tradeSizeMode;
        public decimal lots;
        public decimal sl;
        public decimal tp;
        public decimal pending;
        public int tsStop;
        public int tsStart;
        public int beAt;
        public int beTo;
        public bool slAsPrice;
        public bool tpAsPrice;
        public bool pendingAsPrice;

        // Default
        public OrderTemplate()
        {
            // Every field starts from the Reset defaults, which LoadFromString relies on for the
            // comment when a line has no eleventh field.
            Reset();
        }

        /// <summary>
        /// Restores the defaults: 0.01 lots, zero stops and trailing or break-even values, pending
        /// 20, an empty comment and all flags false.
        /// </summary>
        public void Reset()
        {
            name = "New Template";
            tradeSizeMode = TRADE_SIZE_MODE.FIXED_LOTS;
            lots = 0.01M;
            sl = tp = 0M;
            pending = 20;
            tsStart = tsStop = 0;
            beAt = beTo = 0;
            comment = "";
            slAsPrice = tpAsPrice = pendingAsPrice = false;
        }


        public override String ToString()
        {
            return name;
        }

        public int CompareTo(OrderTemplate other)
        {
            // Orders templates by name with culture-sensitive string comparison; a null other
            // throws.
            return this.name.CompareTo(other.name);
        }

        // Template SAVE / LOAD STUFF

        public static OrderTemplate LoadFromString(String s)
        {
            // Any failure, such as a bad number, an overflow or a null input, is caught here,
            // logged with the exception text and returned as null, so callers must check for null.
            try
            {
                OrderTemplate template = new OrderTemplate();
                // Example: "Scalp|0|0.10|15|30|20|0|0|0|0" splits into ten fields, so it loads
                // mode code 0, 0.10 lots and the other values, with an empty comment and all flags
                // false.
                String[] parsed = s.Split('|');
                if(parsed.Length < REQUIRED_COUNT_OF_FIELDS)
                {
                    Utils.AddLog("Too few fields when loading order template from file");
                    return null;
                }
                template.name = parsed[0].Trim();
                // InvariantCulture makes '.' the decimal separator whatever the machine locale,
                // which matches SaveToString; the mode integer is cast straight to the enum.
                template.tradeSizeMode = (TRADE_SIZE_MODE)int.Parse(parsed[1], System.Globalization.CultureInfo.InvariantCulture);
                template.lots = decimal.Parse(parsed[2], System.Globalization.CultureInfo.InvariantCulture);
                template.sl = decimal.Parse(parsed[3], System.Globalization.CultureInfo.InvariantCulture);
                template.tp = decimal.Parse(parsed[4], System.Globalization.CultureInfo.InvariantCulture);
                template.pending = decimal.Parse(parsed[5], System.Globalization.CultureInfo.InvariantCulture);
                template.tsStop = int.Parse(parsed[6], System.Globalization.CultureInfo.InvariantCulture);
                template.tsStart = int.Parse(parsed[7], System.Globalization.CultureInfo.InvariantCulture);
                template.beAt = int.Parse(parsed[8], System.Globalization.CultureInfo.InvariantCulture);
                template.beTo = int.Parse(parsed[9], System.Globalization.CultureInfo.InvariantCulture);
                if (parsed.Length > 10) template.comment = parsed[10];
                // A flag is true only when its field is exactly "1" after trimming, so any other
                // text, including "true", reads as false.
                if (parsed.Length > 11) template.slAsPrice = parsed[11].Trim() == "1";
                else template.slAsPrice = false;
                if (parsed.Length > 12) template.tpAsPrice = parsed[12].Trim() == "1";
                else template.tpAsPrice = false;
                if (parsed.Length > 13) template.pendingAsPrice = parsed[13].Trim() == "1";
                else template.pendingAsPrice = false;
                return template;
            }
            catch(Exception e)
            {
                Utils.AddLog("Problem with loading order template from file \n\n"+e.ToString());
                return null;
            }
        }

        public String SaveToString()
        {
            // This field order is the positional layout that LoadFromString reads, and the flags
            // are written as "1" or "0".
            return String.Join("|",
                name,
                ((int)tradeSizeMode).ToString(System.Globalization.CultureInfo.InvariantCulture),
                lots.ToString(System.Globalization.CultureInfo.InvariantCulture),
                sl.ToString(System.Globalization.CultureInfo.InvariantCulture),
                tp.ToString(System.Globalization.CultureInfo.InvariantCulture),
                pending.ToString(System.Globalization.CultureInfo.InvariantCulture),
                tsStop.ToString(System.Globalization.CultureInfo.InvariantCulture),
                tsStart.ToString(System.Globalization.CultureInfo.InvariantCulture),
                beAt.ToString(System.Globalization.CultureInfo.InvariantCulture),
                beTo.ToString(System.Globalization.CultureInfo.InvariantCulture),
                comment,
                slAsPrice ? "1" : "0",
                tpAsPrice ? "1" : "0",
                pendingAsPrice ? "1" : "0");
        }
    }
}
