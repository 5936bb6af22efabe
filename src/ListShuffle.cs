using System.Collections.Generic;
using UnityEngine;

public static class ListShuffle
{
    /// <summary>
    /// Fisher-Yates shuffle of the list in place.
    /// </summary>
    public static void Shuffle<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int r = Random.Range(i, list.Count);
            T tmp = list[i];
            list[i] = list[r];
            list[r] = tmp;
        }
    }
}
