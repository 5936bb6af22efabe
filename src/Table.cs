// One clothing item of a look or of a wardrobe tab.
using System;

/// <summary>
/// One clothing item. It is made from an item label such as "DRES_012" (a token of a bot look in
/// the event XML, or the label column of a database row) and knows its category, number, art
/// paths and item key. TableUtilities copies the row's values into it.
/// </summary>
public class Table
{
    public int score;
    public string lockState;
    public string category;
    public string scoreMap;
    public int colorOptions;

    MyGame.Category cat;
    int index = -1;
    string imagePath;
    string thumbnailPath;

    // Label prefix, Resources folder and item key (LockedItemCoin, scoreMap) of each category.
    static readonly string[] codes = { "DRES", "TOPS", "PANT", "SHOE", "BAGS", "HAIR", "ACCS", "BECH", "JWLS", "PROP", "EYES", "LIPS" };
    static readonly MyGame.Category[] cats = { MyGame.Category.Dress, MyGame.Category.Top, MyGame.Category.Pant, MyGame.Category.Shoes, MyGame.Category.Bag, MyGame.Category.Hair, MyGame.Category.Accessory, MyGame.Category.Beach, MyGame.Category.Jewellery, MyGame.Category.Prop, MyGame.Category.Eyes, MyGame.Category.Lips };
    static readonly string[] folders = { "dress", "top", "bottom", "shoes", "bag", "Hair", "accessory", "swim", "jewellery", "prop", "eyes", "lips" };
    static readonly string[] keys = { "dress", "top", "bottoms", "shoes", "bag", "Hair", "accessory", "swim", "jewelry", "prop", "eyes", "lips" };

    /// <summary>
    /// token is "&lt;code&gt;_&lt;number&gt;", for example "PANT_003" gives Pant 3 with key
    /// "bottoms_3". Callers follow it with setPaths.
    /// </summary>
    public Table(string token)
    {
        string[] parts = token.Trim().Split('_');
        int c = Array.IndexOf(codes, parts[0].ToUpper());
        cat = cats[c];
        index = int.Parse(parts[1]);
        scoreMap = keys[c] + "_" + index;
    }

    public Table(Table t)
    {
        score = t.score;
        lockState = t.lockState;
        category = t.category;
        scoreMap = t.scoreMap;
        colorOptions = t.colorOptions;
        cat = t.cat;
        index = t.index;
        imagePath = t.imagePath;
        thumbnailPath = t.thumbnailPath;
    }

    public MyGame.Category getCategory()
    {
        return cat;
    }

    public int getIndex()
    {
        return index;
    }

    /// <summary>
    /// "&lt;folder&gt;/&lt;folder&gt;_&lt;n&gt;", as EventInfo.getPath builds it; null before setPaths.
    /// </summary>
    public string getImagePath()
    {
        return imagePath;
    }

    /// <summary>
    /// "&lt;folder&gt;_thumb/&lt;folder&gt;_thumb_&lt;n&gt;"; callers read n after the last '_'.
    /// </summary>
    public string getThumbnailPath()
    {
        return thumbnailPath;
    }

    public void setPaths()
    {
        string folder = folders[Array.IndexOf(cats, cat)];
        imagePath = folder + "/" + folder + "_" + index;
        thumbnailPath = folder + "_thumb/" + folder + "_thumb_" + index;
    }

    /// <summary>
    /// Two tables are equal when they name the same item, so List.Contains drops repeats.
    /// </summary>
    public override bool Equals(object obj)
    {
        Table t = obj as Table;
        return t != null && t.cat == cat && t.index == index;
    }

    public override int GetHashCode()
    {
        return (int)cat * 10000 + index;
    }
}
