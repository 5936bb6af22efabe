/*
 * Declares a four-level jagged int array and a static OffScore reference.
 */
using UnityEngine;

public partial class OffScore
{
    /// <summary>
    /// Each nested level stays null until it is allocated separately.
    /// </summary>
    public int[][][][] ScoreArray;
    /// <summary>
    /// Static, so all instances share one value.
    /// </summary>
    static OffScore ins;
}
