/*
 * Fills three cross-promotion slots with banners and click targets taken from a remote JSON feed,
 * and opens a slot's target with analytics when it is tapped. OnEnable seeds the first two click
 * targets with built-in store links. With a network it then starts FetchPromoData_alsoplay;
 * offline it shows the bundled default sprites instead. The fetch reads result.more_games.one and
 * .two, downloads each image in turn, and replaces the click targets and campaign names as it
 * goes. Each promoClick method rechecks connectivity, opens its target and logs the tap; the first
 * two also add Firebase parameters drawn from the current game mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DynamicAlsoPlay : MonoBehaviour
{

    //==============Dynamic HTP Alsoplay  images==================
    public RawImage alsoPlayImg01, alsoPlayImg02, alsoPlayImg03;
    string clickURL01;
    string clickURL02;
    string clickURL03;
    public string ImageURL01;
    public string ImageURL02;
    public string ImageURL03;
    public string promo01;
    public string promo02;
    public string promo03;
    WWW imgLink01;
    WWW imgLink02;
    WWW imgLink03;
    public static bool bDataLoad;

    public Sprite defaultImage01;
    public Sprite defaultImage02;
    public Sprite defaultImage03;
    /// <summary>
    /// Runs every time the panel is enabled, so the built-in targets and bDataLoad are reset and
    /// the feed is fetched again on each showing.
    /// </summary>
    void OnEnable()
    {
        clickURL01 = "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dalso_play%26utm_campaign%3DFD_in_INT FS";//clickable url 
        clickURL02 = "https://play.google.com/store/apps/details?id=com.ralnovan.fabtattoodesignstudio&referrer=utm_source%3Dalso_play%26utm_campaign%3DFTDS_in_INT FS";//clickable url 
        // The third slot gets no target here, and none from the fetch, which reads only banners
        // one and two.
        clickURL03 = string.Empty;
        bDataLoad = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(FetchPromoData_alsoplay());
        }
        else
        {
            // Only the offline path uses the default sprites; online, a slot keeps whatever
            // texture it already had until its own download succeeds.
            alsoPlayImg01.texture = defaultImage01.texture;
            alsoPlayImg02.texture = defaultImage02.texture;
            alsoPlayImg03.texture = defaultImage03.texture;
            
        }
    }

    public IEnumerator FetchPromoData_alsoplay()
    {
        // The feed is expected to nest its data as result → more_games → one/two; a missing key
        // gives null, the next lookup throws, and the coroutine stops there.
        WWW ww = new WWW(RALVENIXGameConstants.interstitialLink);
        yield return ww;
        if (ww.error == null)
        {
            //***Parsing***

            Hashtable temp = (Hashtable)(MiniJSON.jsonDecode(ww.text));

            Hashtable results = temp["result"] as Hashtable;
            //Fetching promodata url
            Hashtable data = results["more_games"] as Hashtable;

            //fetch the banner one deatils
            Hashtable BannerOneDetails = data["one"] as Hashtable;

            //set the image url of banner one
            imgLink01 = new WWW(BannerOneDetails["image_url"].ToString());
            ImageURL01 = BannerOneDetails["image_url"].ToString();
            // The coroutine waits for the banner-one image before starting banner two, so the two
            // downloads run one after the other.
            yield return imgLink01;
            if (imgLink01.error == null)
            {
                if (imgLink01.texture != null)
                    alsoPlayImg01.texture = imgLink01.texture;
            }

            // These are set whether or not the image download succeeded, so a failed image still
            // leaves the feed's click target in place.
            clickURL01 = BannerOneDetails["click_url"].ToString();
            promo01 = BannerOneDetails["campaign"].ToString();

            //fetch the banner two deatils
            Hashtable BannerTwoDetails = data["two"] as Hashtable;

            //set the image url of banner two
            imgLink02 = new WWW(BannerTwoDetails["image_url"].ToString());
            ImageURL02 = BannerTwoDetails["image_url"].ToString();
            yield return imgLink02;
            if (imgLink02.error == null)
            {
                if (imgLink02.texture != null)
                    alsoPlayImg02.texture = imgLink02.texture;
            }

            clickURL02 = BannerTwoDetails["click_url"].ToString();
            promo02 = BannerTwoDetails["campaign"].ToString();

            // bDataLoad becomes true whenever slot one has any texture, including one it held
            // before this fetch, not only a freshly downloaded one.
            if (alsoPlayImg01.texture != null)
                bDataLoad = true;
        }
        else
            Debug.Log("Error! Error!");
    }


    public void promoClick1()
    {

        // Connectivity is checked again on each tap; when offline, only the network prompt is
        // shown and nothing is opened or logged.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL(clickURL01);
            GAHelper.LogEvent("Cross promotion - 1", "Image URL", ImageURL01.ToString(), 1);
            GAHelper.LogRichEvent("Cross Promotion 1");

            GAHelper.LogFireBaseEvent("cross_promotion", "slot", 1, false);
            GAHelper.LogFireBaseEvent("cross_promotion", "image_url", ImageURL01.ToString(), false);
            GAHelper.LogFireBaseEvent("cross_promotion", "session", RALVENIXGameConstants.sessionCount, false);
            // Uses DateMaster.returnDays, which counts days since the first-seen date with that
            // first day as 1, so DateMaster.instance must already exist.
            GAHelper.LogFireBaseEvent("cross_promotion", "days_since_install", DateMaster.instance.returnDays().ToString() , false);
            
            // The game mode picks the chapter label: a live VotingDetail means a vote; otherwise
            // GameDatas.onlineContest separates style events from the diary. The level is sent
            // one-based, e.g. EventCount "4" is logged as 5, and a non-numeric EventCount throws
            // FormatException.
            if (VotingDetail.instance != null)
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_chapter", "vote", false);
            }
            else if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_chapter", "style_events", false);
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", (System.Int32.Parse(GameDatas.instance.EventCount) + 1), false);
            }
            else
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_chapter", "style_diary", false);
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", (GameDatas.instance.contestId + 1), false);
            }

        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }

    }
    /// <summary>
    /// Works like promoClick1 for slot two, except that the mode label is sent under
    /// last_played_level and the diary level is sent under level.
    /// </summary>
    public void promoClick2()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL(clickURL02);
            GAHelper.LogEvent("Cross promotion - 2", "Image URL", ImageURL02.ToString(), 1);
            GAHelper.LogRichEvent("Cross Promotion 2");

            GAHelper.LogFireBaseEvent("cross_promotion", "slot", 2, false);
            GAHelper.LogFireBaseEvent("cross_promotion", "image_url", ImageURL02.ToString(), false);
            GAHelper.LogFireBaseEvent("cross_promotion", "session", RALVENIXGameConstants.sessionCount, false);
            GAHelper.LogFireBaseEvent("cross_promotion", "days_since_install", DateMaster.instance.returnDays().ToString() , false);

            if (VotingDetail.instance != null)
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", "vote", false);
            }
            else if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", "style_events", false);
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", (System.Int32.Parse(GameDatas.instance.EventCount) + 1), false);
            }
            else
            {
                GAHelper.LogFireBaseEvent("cross_promotion", "last_played_level", "style_diary", false);
                GAHelper.LogFireBaseEvent("cross_promotion", "level", (GameDatas.instance.contestId + 1), false);
            }

        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }

    }
    /// <summary>
    /// Slot three makes only the LogEvent call, with no Firebase parameters.
    /// </summary>
    public void promoClick3()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL(clickURL03);
            GAHelper.LogEvent("Cross promotion - 3", "Image URL", ImageURL03.ToString(), 1);
            
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }

    }
}
