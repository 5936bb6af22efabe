// Empty declarations for namespaces of plugins the game only imports (its using lines need them; no type of theirs is used).
namespace DG.Tweening { }
namespace I2.Loc { }
namespace DuloGames.UI { }
namespace com.FDT.Connect3 { }
namespace Fabric.Answers { }
namespace ES3Internal { }
namespace PenguinysSpaceMessage { }
namespace External.Json { }
namespace GirlsDressUp { }
namespace Prime31.ZestKit { }
namespace P31RestKit { }
namespace Stores { }
namespace Xiaomi.Unity.IAP { }
namespace Firebase { }
namespace Firebase.Messaging { }
namespace UnityEngine.Scripting { }
