// Stand-in for the special-offers SDK behind EvreToWrapper: Init fetches the running offers from the offers service
// (with GAME_SERVER set, the stand-in server answers from its data); no purchase is ever verified.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using UnityEngine;

public class GameOfWhales
{
    public static event Action<string, string> OnPurchaseVerified;
    public static event Action<SpecialOffer> OnSpecialOfferAppeared;
    public static event Action<SpecialOffer> OnSpecialOfferedDisappeared;
    public static event Action<SpecialOffer> OnFutureSpecialOfferAppeared;
    public static event Action<SpecialOffer, string, string, string> OnPushDelivered;

    public static string GetCurrentStore() { return "GooglePlay"; }

    // The offers service's address is not in the code; this one names it.
    const string OffersUrl = "https://offers.service.example/special_offers";

    // The offers of the last answered fetch; none before it.
    static List<SpecialOffer> offers = new List<SpecialOffer>();

    // Fetches the store's offers and raises OnSpecialOfferAppeared for each; a failed fetch keeps the offers there were.
    public static void Init(string store)
    {
        Debug.Log("Offers: Init " + store);
        var request = new HttpRequestMessage(HttpMethod.Get, WebTransport.Target(OffersUrl + "?store=" + store));
        WebTransport.Send(request, CancellationToken.None, r =>
        {
            try
            {
                if (r.failure != null || r.status >= 400) throw new Exception(r.failure ?? r.status + " " + r.reason);
                var fetched = new List<SpecialOffer>();
                using (JsonDocument reply = JsonDocument.Parse(r.body))
                    foreach (JsonElement o in reply.RootElement.GetProperty("result").EnumerateArray())
                        fetched.Add(new SpecialOffer
                        {
                            product = o.GetProperty("product").GetString(),
                            countFactor = o.GetProperty("count_factor").GetSingle(),
                            priceFactor = o.GetProperty("price_factor").GetSingle(),
                            activatedAt = o.GetProperty("activated").GetDateTime().ToLocalTime(),
                            finishedAt = o.GetProperty("finished").GetDateTime().ToLocalTime()
                        });
                offers = fetched;
                fetched.ForEach(offer => OnSpecialOfferAppeared?.Invoke(offer));
            }
            catch (Exception e)
            {
                Debug.Log("Offers: fetch failed, " + e.Message);
            }
        });
    }

    // The product's offer that has begun and not ended, else null.
    public static SpecialOffer GetSpecialOffer(string product)
    {
        return offers.Find(o => o.product == product && o.IsActivated() && !o.IsExpired());
    }

    // Logged only: the purchase is never verified, so OnPurchaseVerified is never raised.
    public static void InAppPurchased(string sku, float price, string currency, string transactionID, string receipt)
    {
        Debug.Log("Offers: InAppPurchased " + sku + " " + price + " " + currency + " " + transactionID);
    }

    public static void Profile(Dictionary<string, object> parameters)
    {
        Debug.Log("Offers: Profile {" + string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value)) + "}");
    }

    public static void Converting(Dictionary<string, long> resources, string place)
    {
        Debug.Log("Offers: Converting " + place + " {" + string.Join(", ", resources.Select(kv => kv.Key + "=" + kv.Value)) + "}");
    }

    public static void PushReacted(string camp) { Debug.Log("Offers: PushReacted " + camp); }
}

public class SpecialOffer
{
    public string product;
    public float countFactor = 1f;
    public float priceFactor = 1f;
    public DateTime activatedAt;
    public DateTime finishedAt;

    public TimeSpan TimeRemaining { get { return finishedAt > DateTime.Now ? finishedAt - DateTime.Now : TimeSpan.Zero; } }

    public bool IsExpired() { return DateTime.Now >= finishedAt; }

    public bool IsActivated() { return DateTime.Now >= activatedAt; }

    public bool HasCountFactor() { return countFactor > 1f; }

    public bool HasPriceFactor() { return priceFactor < 1f; }

    public override string ToString() { return product + " x" + countFactor + " price x" + priceFactor + " until " + finishedAt.ToString("s"); }
}
