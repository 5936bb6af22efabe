// Builds the item lists of the wardrobe tabs.
using System.Collections.Generic;

public static class TableUtilities
{
    /// <summary>
    /// The shop tab (isShop) lists every item of the theme s, owned or not. The closet tab lists
    /// the owned items of every theme, so an item off the event theme can be worn and raises the
    /// warning of InGameScript.takeActionFromThumbnail; hair only has this tab.
    /// </summary>
    public static List<Table> getTable<T>(IEnumerable<T> rows, MyGame.SubCategory s, bool isShop) where T : ItemTable
    {
        List<Table> list = new List<Table>();
        foreach (T row in rows)
        {
            if (isShop ? row.category != s.ToString() : row.lockState != "unlocked")
            {
                continue;
            }
            Table t = new Table(row.label);
            t.score = row.score;
            t.lockState = row.lockState;
            t.category = row.category;
            t.scoreMap = row.scoreMap;
            t.colorOptions = row.colorOptions;
            t.setPaths();
            list.Add(t);
        }
        return list;
    }
}
