// Stands in for the Unity engine: WWW, a real HTTP GET run in the background. A coroutine that
// yields it resumes once it is done; a failed or offline request sets error.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url))
                    {
                        bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                    bytes = new byte[0];
                }
                done = true;
            });
        }

        public string url { get; }

        public bool isDone => done;

        public byte[] bytes { get; private set; }

        public string text => done ? Encoding.UTF8.GetString(bytes) : "";

        public string error { get; private set; }

        public override bool keepWaiting => !done;

        public void Dispose()
        {
        }
    }
}
