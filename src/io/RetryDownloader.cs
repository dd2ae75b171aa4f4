/*
 * Downloads a URL's bytes or text through WebClientEx and retries after each WebException until
 * the download completes or the BackgroundWorker asks to cancel. Each attempt polls its async task
 * every TASK_WAIT_MS so that a cancellation request is noticed during a transfer; the request is
 * then cancelled and null returned. A failed attempt waits WEB_EXCEPTION_RETRY_MS before the next
 * try and logs only the first WebException of each call.
 */
namespace Trading_Simulator.io
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    public class RetryDownloader
    {
        public static int WEB_EXCEPTION_RETRY_MS = 500;
        public static int TASK_WAIT_MS = 500;

        /// <summary>
        /// A from and to of -1 mean no Range header, so the whole resource is fetched.
        /// </summary>
        public static byte[] DownloadWholeFile(string url, BackgroundWorker worker) =>
            Download(url, -1L, -1L, worker);

        /// <summary>
        /// from and to go into an HTTP Range header, whose bounds are both inclusive, e.g. 0 and 99
        /// request the first 100 bytes.
        /// </summary>
        public static byte[] DownloadPartOfFile(string url, long from, long to, BackgroundWorker worker) =>
            Download(url, from, to, worker);

        /// <summary>
        /// Returns the bytes, or an empty array when the server answers 416 Requested Range Not
        /// Satisfiable, or null only when cancelled; exceptions other than WebException leave the
        /// method.
        /// </summary>
        private static byte[] Download(string url, long from, long to, BackgroundWorker worker)
        {
            bool loggedException = false;
            while (!worker.CancellationPending)
            {
                try
                {
                    WebClient webClient = new WebClientEx(from, to);
                    try
                    {
                        Task<byte[]> task = webClient.DownloadDataTaskAsync(url);
                        while (!task.Wait(TASK_WAIT_MS))
                        {
                            if (worker.CancellationPending)
                            {
                                webClient.CancelAsync();
                                return null;
                            }
                        }
                        if (task.Status == TaskStatus.RanToCompletion)
                        {
                            return task.Result;
                        }
                    }
                    catch (AggregateException exception)
                    {
                        // Wait wraps failures in AggregateException; a WebException inside is
                        // rethrown on its own so the retry handler below catches it, while
                        // anything else propagates to the caller.
                        if (exception.InnerException is WebException)
                        {
                            throw exception.InnerException;
                        }
                        throw;
                    }
                    finally
                    {
                        // The client is disposed after every attempt, and the next pass of the
                        // loop creates a new one.
                        webClient.Dispose();
                    }
                }
                catch (WebException exception)
                {
                    if (exception.Status == WebExceptionStatus.ProtocolError)
                    {
                        HttpWebResponse response = exception.Response as HttpWebResponse;
                        // A 416 answer gives an empty array instead of a retry, e.g. when from
                        // lies at or beyond the end of the remote file.
                        if ((response != null) && (response.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable))
                        {
                            return new byte[0];
                        }
                    }
                    Thread.Sleep(WEB_EXCEPTION_RETRY_MS);
                    // Only the first failure of a call is logged, so a long run of retries adds a
                    // single log entry.
                    if (!loggedException)
                    {
                        Utils.AddLog(exception.ToString());
                    }
                    loggedException = true;
                }
            }
            return null;
        }

        /// <summary>
        /// Same loop as Download but without a range and without the 416 case: every WebException,
        /// HTTP errors included, is retried until the text arrives or the worker cancels, when null
        /// is returned.
        /// </summary>
        public static string DownloadString(string url, BackgroundWorker worker)
        {
            bool loggedException = false;
            while (!worker.CancellationPending)
            {
                try
                {
                    WebClient webClient = new WebClientEx(-1L, -1L);
                    try
                    {
                        Task<string> task = webClient.DownloadStringTaskAsync(url);
                        while (!task.Wait(TASK_WAIT_MS))
                        {
                            if (worker.CancellationPending)
                            {
                                webClient.CancelAsync();
                                return null;
                            }
                        }
                        if (task.Status == TaskStatus.RanToCompletion)
                        {
                            return task.Result;
                        }
                    }
                    catch (AggregateException exception)
                    {
                        if (exception.InnerException is WebException)
                        {
                            throw exception.InnerException;
                        }
                        throw;
                    }
                    finally
                    {
                        webClient.Dispose();
                    }
                }
                catch (WebException exception)
                {
                    Thread.Sleep(WEB_EXCEPTION_RETRY_MS);
                    if (!loggedException)
                    {
                        Utils.AddLog(exception.ToString());
                    }
                    loggedException = true;
                }
            }
            return null;
        }
    }
}
