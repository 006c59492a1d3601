// Stand-in for Unity's WWW and JsonUtility, and for the Android bridge (AndroidJavaClass and
// AndroidJavaObject: no Android device here, so a static call is logged).
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    // A real HTTP GET. The setting WWW_HOST (as http://127.0.0.1:8000) points every request's scheme,
    // host and port at that server, keeping the path.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            task = Task.Run(() => client.GetByteArrayAsync(string.IsNullOrEmpty(host) ? url : host.TrimEnd('/') + new Uri(url).PathAndQuery));
        }

        // A coroutine that yields this waits until the answer is in.
        internal bool Wait()
        {
            ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
            return true;
        }

        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => task.Exception?.InnerException?.Message;
        public Texture2D texture => new Texture2D(bytes);

        public void Dispose()
        {
        }
    }

    public static class JsonUtility
    {
        // Fills the public fields that the JSON names; bad JSON throws.
        public static T FromJson<T>(string json)
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            foreach (var p in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                var f = typeof(T).GetField(p.Name);
                f?.SetValue(o, p.Value.Deserialize(f.FieldType));
            }
            return o;
        }
    }

    public class AndroidJavaObject
    {
        protected string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
        public void CallStatic(string methodName, params object[] args) => Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}
