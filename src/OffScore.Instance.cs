/*
 * Lazily builds one shared OffScore whose ScoreArray is deserialized from the OfflineScoreArray
 * JSON resource.
 */
using UnityEngine;
using I2.Loc;
public partial class OffScore{

    public static OffScore instance{
        get{
            if(ins==null) ins = new OffScore { ScoreArray = System.Text.Json.JsonSerializer.Deserialize<int[][][][]>(((TextAsset)Resources.Load("OfflineScoreArray", typeof(TextAsset))).text) };
            return ins;
        }
    }
}
