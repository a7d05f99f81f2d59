// Stand-in for the Firebase SDK's app and Realtime Database: one in-process JSON tree behind a
// lock, starting from database.json shipped beside this file. There is no network: the database
// URL is only recorded. Tasks come back completed; ContinueWithOnMainThread runs its continuation in
// the next frame.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        internal string databaseUrl;
        /// <summary>
        /// Always reports Available, where the SDK checks, and on Android may fix, the platform's
        /// dependencies first.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, System.Action<Task<T>> continuation) =>
            task.ContinueWith(done => UnityEngine.Host.Post(() => continuation(done)), TaskContinuationOptions.ExecuteSynchronously);
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) => app.databaseUrl = url;
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
        internal static readonly JsonObject root = JsonNode.Parse(
            Assembly.GetExecutingAssembly().GetManifestResourceStream("database.json")).AsObject();
        public DatabaseReference RootReference => new DatabaseReference(new string[0]);
        public DatabaseReference GetReference(string path) => RootReference.Child(path);
    }

    public class DatabaseReference
    {
        readonly string[] path;
        internal DatabaseReference(string[] path) { this.path = path; }

        public DatabaseReference Child(string pathString)
        {
            List<string> longer = new List<string>(path);
            longer.AddRange(pathString.Split('/', System.StringSplitOptions.RemoveEmptyEntries));
            return new DatabaseReference(longer.ToArray());
        }

        /// <summary>Writes the value here, making the path as needed; null removes the node.</summary>
        public Task SetValueAsync(object value)
        {
            lock (FirebaseDatabase.root)
            {
                JsonObject node = FirebaseDatabase.root;
                for (int i = 0; i < path.Length - 1; i++)
                {
                    if (!(node[path[i]] is JsonObject next)) node[path[i]] = next = new JsonObject();
                    node = next;
                }
                if (value == null) node.Remove(path[path.Length - 1]);
                else node[path[path.Length - 1]] = JsonNode.Parse(JsonSerializer.Serialize(value));
            }
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            lock (FirebaseDatabase.root)
            {
                JsonNode node = FirebaseDatabase.root;
                foreach (string key in path) node = (node as JsonObject)?[key];
                return Task.FromResult(new DataSnapshot(node?.DeepClone()));
            }
        }
    }

    public class DataSnapshot
    {
        readonly JsonNode node;
        internal DataSnapshot(JsonNode node) { this.node = node; }

        /// <summary>A dictionary for a node, a list for an array, the stored value for a leaf, null where nothing is.</summary>
        public object Value => Convert(node);

        public string GetRawJsonValue() => node?.ToJsonString();

        static object Convert(JsonNode node)
        {
            switch (node)
            {
                case JsonObject obj:
                    Dictionary<string, object> children = new Dictionary<string, object>();
                    foreach (KeyValuePair<string, JsonNode> child in obj) children[child.Key] = Convert(child.Value);
                    return children;
                case JsonArray array:
                    List<object> items = new List<object>();
                    foreach (JsonNode item in array) items.Add(Convert(item));
                    return items;
                case JsonValue value when value.GetValueKind() == JsonValueKind.Number:
                    string number = value.ToJsonString();
                    return long.TryParse(number, out long whole) ? (object)whole : double.Parse(number, CultureInfo.InvariantCulture);
                case JsonValue value when value.GetValueKind() == JsonValueKind.String:
                    return value.GetValue<string>();
                case JsonValue value:
                    return value.GetValue<bool>();
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Empty in this stub, where the SDK's class carries Snapshot and DatabaseError; no
    /// ValueChanged event is raised here at all.
    /// </summary>
    public class ValueChangedEventArgs : System.EventArgs { }
}
