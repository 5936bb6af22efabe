/*
 * Part of a class holding a public four-level jagged score array and a static self-typed field.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class OnlineScoring
{
    /// <summary>
    /// Jagged, so each nested level can have its own length.
    /// </summary>
    public int[][][][] ScoreArray;
    private static OnlineScoring ins;
}
