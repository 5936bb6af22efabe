// The wardrobe row classes: one row of a table of the item database (Resources/starFD.db.bytes).

/// <summary>
/// The columns every wardrobe table has (DataClass insert queries). label is the key that Update
/// needs, e.g. "DRES_012"; scoreMap is the item key, e.g. "dress_12"; category is the theme.
/// </summary>
public class ItemTable
{
    [PrimaryKey]
    public string label { get; set; }
    public string lockState { get; set; }
    public int score { get; set; }
    public int colorOptions { get; set; }
    public int frameNum { get; set; }
    public string category { get; set; }
    public string scoreMap { get; set; }
}

[Table("dressTable")]
public class DressTable : ItemTable { }

[Table("topTable")]
public class TopTable : ItemTable { }

[Table("pantTable")]
public class PantTable : ItemTable { }

[Table("shoeTable")]
public class ShoeTable : ItemTable { }

[Table("bagTable")]
public class BagTable : ItemTable { }

[Table("hairTable")]
public class HairTable : ItemTable { }

[Table("accTable")]
public class AccTable : ItemTable { }

[Table("beachTable")]
public class BeachTable : ItemTable { }

[Table("jewelleryTable")]
public class JewelleryTable : ItemTable { }

[Table("propTable")]
public class PropTable : ItemTable { }

[Table("eyesTable")]
public class EyesTable : ItemTable { }

[Table("lipsTable")]
public class LipsTable : ItemTable { }
