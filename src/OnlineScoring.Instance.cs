using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class OnlineScoring
{
    /// <summary>
    /// Lazily created on first access and never reset, so every caller shares this one object for
    /// the life of the process.
    /// </summary>
    public static OnlineScoring instance
    {
        get
        {
            if (ins == null)
            {
                ins = new OnlineScoring { ScoreArray = System.Text.Json.JsonSerializer.Deserialize<int[][][][]>(((TextAsset)Resources.Load("OnlineScoreArray", typeof(TextAsset))).text) };
            }
            return ins;
        }
    }
}
