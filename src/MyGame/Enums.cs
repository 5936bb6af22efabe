// The MyGame enums.
namespace MyGame
{
    /// <summary>
    /// Outfit categories. The names are used as text: lower-cased they are JSON and prefs keys
    /// ("dress", "shoes"), and callers compare ToString() with "Hair", "Shoes" or "Prop".
    /// </summary>
    public enum Category
    {
        Dress, Top, Pant, Shoes, Bag, Hair, Accessory, Beach, Jewellery, Prop, Eyes, Lips
    }

    /// <summary>
    /// Closet tabs: the event themes, plus Shop, the tab of items still to buy.
    /// </summary>
    public enum SubCategory
    {
        Casual, Formal, Events, Sporty, Beach, Party, Shop
    }

    /// <summary>
    /// The names are part of the stored event keys, e.g. "Score-StyleDiary-3".
    /// </summary>
    public enum EventCategory
    {
        StyleDiary, OnlineContest, BotLook
    }

    /// <summary>
    /// Menus a scene can be entered from; ToString() is passed as the previous scene.
    /// </summary>
    public enum MenuStates
    {
        OnlineContestMenu, InGameOfflineMenu, Intro
    }
}
