// Stand-in for the special-offers SDK behind EvreToWrapper: no offer is ever active and no purchase is ever verified.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameOfWhales
{
    public static event Action<string, string> OnPurchaseVerified;
    public static event Action<SpecialOffer> OnSpecialOfferAppeared;
    public static event Action<SpecialOffer> OnSpecialOfferedDisappeared;
    public static event Action<SpecialOffer> OnFutureSpecialOfferAppeared;
    public static event Action<SpecialOffer, string, string, string> OnPushDelivered;

    public static string GetCurrentStore() { return "GooglePlay"; }

    public static void Init(string store) { Debug.Log("Offers: Init " + store); }

    // No offer is active.
    public static SpecialOffer GetSpecialOffer(string product) { return null; }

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
