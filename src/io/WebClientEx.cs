/*
 * WebClient whose requests carry an inclusive HTTP byte Range from..to when both bounds are
 * non-negative; otherwise requests are left unchanged.
 */
namespace Trading_Simulator.io
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    internal class WebClientEx : WebClient
    {
        private readonly long from;
        private readonly long to;

        public WebClientEx(long from, long to)
        {
            this.from = from;
            this.to = to;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // The cast to HttpWebRequest means the address has to be HTTP or HTTPS.
            HttpWebRequest request = (HttpWebRequest) base.GetWebRequest(address);
            if ((this.from >= 0L) && (this.to >= 0L))
            {
                request.AddRange(this.from, this.to);
            }
            return request;
        }
    }
}
