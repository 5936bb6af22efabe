// Stand-in for Firebase Remote Config: a fetch asks Remote Config's fetch address for the app's values (with
// GAME_SERVER set, the stand-in server answers it from its data) and makes them the active ones.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        public string StringValue { get; internal set; }

        public long LongValue { get { long v; return long.TryParse(StringValue, out v) ? v : 0; } }
    }

    public sealed class FirebaseRemoteConfig
    {
        // The app's Firebase project is not in the code; "game" names it here.
        const string FetchUrl = "https://firebaseremoteconfig.googleapis.com/v1/projects/game/namespaces/firebase:fetch";

        // Replaced whole by a successful fetch; until then every key reads "" (0 as a number).
        static Dictionary<string, string> active = new Dictionary<string, string>();

        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

        // True once the fetched values are active; a failed fetch faults the task and leaves the active values.
        public Task<bool> FetchAndActivateAsync()
        {
            var fetch = new TaskCompletionSource<bool>();
            var request = new HttpRequestMessage(HttpMethod.Post, WebTransport.Target(FetchUrl)) { Content = new StringContent("{}", Encoding.UTF8, "application/json") };
            WebTransport.Send(request, CancellationToken.None, r =>
            {
                try
                {
                    if (r.failure != null || r.status >= 400) throw new Exception(r.failure ?? r.status + " " + r.reason);
                    var values = new Dictionary<string, string>();
                    using (JsonDocument reply = JsonDocument.Parse(r.body))
                        foreach (JsonProperty entry in reply.RootElement.GetProperty("entries").EnumerateObject())
                            values[entry.Name] = entry.Value.GetString();
                    active = values;
                    Debug.Log("Firebase Remote Config: " + values.Count + " values fetched and activated");
                    fetch.SetResult(true);
                }
                catch (Exception e)
                {
                    Debug.Log("Firebase Remote Config: fetch failed, " + e.Message);
                    fetch.SetException(e);
                }
            });
            return fetch.Task;
        }

        public ConfigValue GetValue(string key)
        {
            string value;
            return new ConfigValue { StringValue = active.TryGetValue(key, out value) ? value : "" };
        }
    }
}
