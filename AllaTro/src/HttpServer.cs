/*
 * Accepts HTTP POSTs on a port, deserializes each JSON body into T and reports it through
 * delegates. Start creates the listener if needed, starts it, raises OnStatusChange(true) and
 * begins one asynchronous accept. Each callback handles a single request, answers it and re-arms
 * the accept, so requests are processed one after another. Stop discards the listener and raises
 * OnStatusChange(false). Errors while handling a request go to OnError. Errors from Start also go
 * to OnError and are then rethrown.
 */
using System;
using System.Linq;

namespace AllaTro
{
    public class HttpServer<T>
    {
        public delegate void OnStatusChangeDelegate(bool running);
        public delegate void OnRequestDelegate(System.Collections.Specialized.NameValueCollection headers, T requestBody, string raw);
        public delegate void OnErrorDelegate(Exception ex);
        public OnStatusChangeDelegate OnStatusChange { get; set; }
        public OnRequestDelegate OnRequest { get; set; }
        public OnErrorDelegate OnError { get; set; }

        private System.Net.HttpListener _httpListener;

        /// <summary>
        /// This is the listener's first prefix, or null before Start and after Stop.
        /// </summary>
        public string HostName => _httpListener?.Prefixes.FirstOrDefault();

        public void Start(int port)
        {
            try
            {
                if (_httpListener == null)
                {
                    // The "*" host accepts requests for any host name on that port.
                    _httpListener = new System.Net.HttpListener
                    {
                        Prefixes = { $"http://*:{port}/" }
                    };
                }
                _httpListener.Start();
                OnStatusChange?.Invoke(true);

                _httpListener.BeginGetContext(WebRequestCallback, _httpListener);
            }
            catch (Exception ex)
            {
                // Clearing the field lets a later Start build a fresh listener instead of reusing
                // the failed one.
                _httpListener = null;
                OnError?.Invoke(ex);
                throw;
            }
        }

        public void Stop()
        {
            _httpListener?.Stop();
            _httpListener = null;
            OnStatusChange?.Invoke(false);
        }

        private void WebRequestCallback(IAsyncResult result)
        {
            if (_httpListener == null)
                return;

            // Stop ends the pending receive, and the field may still be set when this runs.
            var listener = (System.Net.HttpListener)result.AsyncState;
            System.Net.HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            var request = context.Request;

            if (request.HttpMethod == "POST")
            {
                using (var reader = new System.IO.StreamReader(request.InputStream))
                {
                    try
                    {
                        var body = reader.ReadToEnd();
                        // Invalid JSON or an exception inside OnRequest is reported through
                        // OnError, and the client still receives 200.
                        OnRequest?.Invoke(request.Headers, Newtonsoft.Json.JsonConvert.DeserializeObject<T>(body), body);
                    }
                    catch (Exception ex)
                    {
                        OnError?.Invoke(ex);
                    }
                }

                context.Response.StatusCode = 200;
            }
            else
            {
                // Any method other than POST gets 400 without its body being read.
                context.Response.StatusCode = 400;
            }

            // Closing the output stream sends the response with an empty body.
            context.Response.OutputStream.Close();

            try
            {
                listener.BeginGetContext(WebRequestCallback, listener);
            }
            catch (InvalidOperationException) when (!listener.IsListening)
            {
                // Stop ran while the request was handled.
            }
        }
    }
}
