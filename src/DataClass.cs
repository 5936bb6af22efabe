/*
 * Holds SQL text for seeding a database as static strings: one prefix per table, naming its
 * columns, paired with an array of VALUES clauses in that column order. The items table gets one
 * row per clothing category. Each category also has its own table, and all of those tables share
 * the same seven-column layout. Nothing here runs a query, so callers must join a prefix with each
 * array entry themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataClass
    
{
    

    /// <summary>
    /// The prefix stops before the VALUES keyword because each itemArray entry supplies both that
    /// keyword and the row, so one full statement is this prefix followed by one entry.
    /// </summary>
    public static string itemInsertQuery = "INSERT INTO items (ID,itemTime,price)";

    /// <summary>
    /// Eleven rows in the column order ID, itemTime, price; every row has itemTime 0 and price 50,
    /// so the ID text is the only field that differs. For example, joining 'bag' to the prefix
    /// inserts ID bag, itemTime 0, price 50.
    /// </summary>
    public static string[] itemArray = new string[]{
        "VALUES ('dress',0,50)",
        "VALUES ('top',0,50)",
        "VALUES ('pant',0,50)",
        "VALUES ('shoes',0,50)",
        "VALUES ('bag',0,50)",
        "VALUES ('accessory',0,50)",
        "VALUES ('hair',0,50)",
        "VALUES ('beachwear',0,50)",
        "VALUES ('jewellery',0,50)",
        "VALUES ('eyes',0,50)",
        "VALUES ('lips',0,50)"
    
    
    
    };






    

    










/// <summary>
/// Every category table below uses this same column list in this order, so a row written for one
/// category's array lines up with any other category's columns.
/// </summary>
public static string topInsertQuery = "INSERT INTO topTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";


public static string[] topArray = new string[]{
        
    
    
    };

public static string pantInsertQuery = "INSERT INTO pantTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";


public static string[] pantArray = new string[]{

    
    
    
    
    
    

        


    };

public static string dressInsertQuery = "INSERT INTO dressTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] dressArray = new string[]{

    
    
    
    
    
    
    };

public static string bagInsertQuery = "INSERT INTO bagTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] bagArray = new string[]{
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    };

public static string jewelleryInsertQuery = "INSERT INTO jewelleryTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] jewelleryArray = new string[]{

    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    

    };

public static string hairInsertQuery = "INSERT INTO hairTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] hairArray = new string[]{
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    };

    /// <summary>
    /// The field is named beachwear, but the statement targets beachTable, so searches by table
    /// name must use that spelling.
    /// </summary>
    public static string beachwearInsertQuery = "INSERT INTO beachTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] beachwearArray = new string[]{

    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    };

    /// <summary>
    /// Likewise, accInsertQuery writes into accTable and shoeInsertQuery into shoeTable, while the
    /// items rows use the IDs 'accessory' and 'shoes'.
    /// </summary>
    public static string accInsertQuery = "INSERT INTO accTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

    public static string[] accArray = new string[]{




    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    };

public static string shoeInsertQuery = "INSERT INTO shoeTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] shoeArray = new string[]{

    



    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    };

public static string eyesInsertQuery = "INSERT INTO eyesTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

public static string[] eyesArray = new string[]{
    
    
    
    
    
    
    
    
    };

public static string lipsInsertQuery = "INSERT INTO lipsTable (label,lockState,score,colorOptions,frameNum,category,scoreMap)";

/// <summary>
/// Lips is the last of the eleven category tables, giving one table for each ID in itemArray, where
/// lips is also last.
/// </summary>
public static string[] lipsArray = new string[]{
    
    
    
    
    
    
    
    
    
    
    
    };
}
