using UnityEngine;
using I2.Loc;
public partial class OffScore{

    static OffScore ins;

    /// <summary>
    /// Lazily creates the single shared instance on first access; not locked, so first use is
    /// expected on one thread.
    /// </summary>
    public static OffScore instance{
        get{
            if(ins==null) ins = new OffScore ();
            return ins;
        }
    }
}
