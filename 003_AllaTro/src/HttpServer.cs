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

        public string HostName => _httpListener?.Prefixes.FirstOrDefault();

        public void Start(int port)
        {
            try
            {
                if (_httpListener == null)
                {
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

            var context = _httpListener.EndGetContext(result);
            var request = context.Request;

            if (request.HttpMethod == "POST")
            {
                using (var reader = new System.IO.StreamReader(request.InputStream))
                {
                    try
                    {
                        var body = reader.ReadToEnd();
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
                context.Response.StatusCode = 400;
            }

            context.Response.OutputStream.Close();

            _httpListener.BeginGetContext(WebRequestCallback, _httpListener);
        }
    }
}
