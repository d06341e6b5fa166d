// Stand-in for UnityEngine.WWW: a real HTTP GET through HttpClient that a coroutine can wait for.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data = new byte[0];

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                // A failed request or a timeout only ends the wait, leaving text empty, whereas
                // Unity's WWW also reports the failure in its error property.
                try
                {
                    using (HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false))
                    {
                        data = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception) { }
                finally { done = true; }
            });
        }

        public string text { get { return done ? Encoding.UTF8.GetString(data) : ""; } }
        public override bool keepWaiting { get { return !done; } }

    }
}
