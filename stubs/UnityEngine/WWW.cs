// Stand-in for UnityEngine's WWW: a download or form post over System.Net.Http (file:// read from disk), which a coroutine can wait on (written from the game's calls).
// The request runs in the background from the constructor; the first question about it (isDone, error, bytes, or a
// coroutine waiting on it) waits for it to finish, so a run does not depend on how fast the network answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task<byte[]> request;
        string failure;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        // With postData the request is a POST (form content type unless the headers name one).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = Fetch(url, postData, headers);
        }

        public bool isDone
        {
            get
            {
                Wait();
                return true;
            }
        }

        // Null on success, else the failure (an HTTP status such as "404 Not Found").
        public string error
        {
            get
            {
                Wait();
                return failure;
            }
        }

        public byte[] bytes
        {
            get
            {
                Wait();
                return request.IsCompletedSuccessfully && request.Result != null ? request.Result : new byte[0];
            }
        }

        // The downloaded image as a texture (its size read from the PNG/JPEG header); an 8x8 one (Unity's "?" image) when
        // the bytes are no image, as Unity gives.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        void Wait()
        {
            try
            {
                request.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        async Task<byte[]> Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = Engine.Resolve(new Uri(address));
                if (uri.IsFile)
                    return File.ReadAllBytes(uri.LocalPath);
                HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    message.Content = new ByteArrayContent(postData);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                        {
                            message.Content.Headers.Remove(h.Key);
                            message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(message, cancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return body;
                }
            }
            catch (Exception e)
            {
                failure = e is OperationCanceledException ? "Request aborted" : e.Message;
                return null;
            }
        }

        // Aborts the request if it is still running.
        public void Dispose()
        {
            cancel.Cancel();
        }
    }
}
