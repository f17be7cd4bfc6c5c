// Stand-in for the phone platform's services, which Xamarin.Forms asks of Android or iOS. It
// gives plain values, posts to the host's main loop, and draws, measures and fetches nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    sealed class PlatformServices : IPlatformServices, ISystemResourcesProvider
    {
        readonly MainLoop loop;

        public PlatformServices(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => nameof(PhoneHost);

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        public Ticker CreateTicker() => throw NotOnThisHost();

        public string GetHash(string input) => throw NotOnThisHost();

        public string GetMD5Hash(string input) => throw NotOnThisHost();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw NotOnThisHost();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw NotOnThisHost();

        public void OpenUriAction(Uri uri) => throw NotOnThisHost();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw NotOnThisHost();

        public void QuitApplication() => throw NotOnThisHost();

        static Exception NotOnThisHost() => new NotSupportedException("The stand-in phone host has no such service.");
    }

    /// <summary>
    /// The phone's main thread: what the app posts waits here until the host drains it.
    /// </summary>
    sealed class MainLoop : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback callback, object state)> queue = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
                queue.Enqueue((d, state));
        }

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs what was posted, and what that posts, through run; false if nothing was.</summary>
        public bool RunPending(Action<Action> run)
        {
            bool ran = false;
            while (true)
            {
                (SendOrPostCallback callback, object state) item;
                lock (queue)
                    if (!queue.TryDequeue(out item))
                        return ran;
                ran = true;
                run(() => item.callback(item.state));
            }
        }
    }
}
