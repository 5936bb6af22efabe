// The scene table's scenes: one method a scene, named after it, creating its root objects and inspector values.
using UnityEngine;

public static partial class SceneTable
{
    static void Preloader()
    {
        GameDatas data = Root<GameDatas>();
        data.dbFile = Res("starFD.db");
        data.itemLayerText = Res("ItemLayers");
        data.dressCoordsText = Res("dressCoords");
        data.bot_score_controller_text = Res("bot_score_controller");
        data.multiplayer_eventheader_map_text = Res("multiplayer_eventheader_map");
        data.multiplayer_bg_map_text = Res("multiplayer_bg_map");
        data.singleplayer_levelOrder_text = Res("single_player_level_order");
        data.multiplayer_levelOrder_text = Res("multiplayer_level_order");
        data.multiplayerOfflineScoreMapText = Res("MultiplayerOfflineScoreMapping");
        data.itemCoinageText = Res("LockedItemCoin");
        data.coinMultiplierText = Res("CoinMultiplier");
        data.multiplayerCoinMultiplierText = Res("MultiplayerCoinMultiplier");
        data.offlineOutFitCategoryText = Res("OutFitCategory");
        data.multiplayerOutFitCategoryText = Res("MultiplayerOutfitCategory");
        data.specialEventDataText = Res("SpecialEventScoring");
        data.scoreMultiplierText = Res("ScoreMultiplier");
        data.multiplayerScoreMultiplierText = Res("multiplayer_score_multiplier");
        Root<RemoteConfigHelper>();
        Root<PreloaderScript>();
        Root("SoundManager", typeof(AudioSource), typeof(SoundManager));
        Root<DateMaster>();
        Root<BackButtonScript>();
        Root<ThreadedWWWManager>();
        Root<AssetDownloadHelper>();
        Root<DownloadingContent>();
        Root<LoadDynamicData>();
        Root<OnlineAPIHelper>();
        Root<WebRequestHandler>();
        Root<GooglePlus>();
        Root<FBWrapper>();
        Root<EvreToWrapper>();
        Root<UnityIAPManager>();
        Root<PNSManager>();
        Root<RALVENIXAdHelper>();
        Root<PromoCaching>();
        Root<RewardSystem>();
        Root<MessengerHelper>();
        Root<LocalNotificationManager>();
    }
}
