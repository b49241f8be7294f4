// Stand-in for the billing plug-in (IABAndroid and its manager): a plain stand-in that answers
// unpaid. Billing is reported supported on a frame after init, nothing is restored and no purchase
// completes; a success reaches purchaseSucceededEvent only through the manager's message method.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
    /// <summary>
    /// The products asked for, in order.
    /// </summary>
    public static readonly List<string> Requested = new List<string>();

    public static void init(string publicKey)
    {
        new GameObject("IABAndroidManager").AddComponent<IABAndroidManager>();
    }

    public static void restoreTransactions()
    {
    }

    public static void purchaseProduct(string productId)
    {
        Requested.Add(productId);
    }
}

public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string> purchaseSucceededEvent;

    private bool _reported;

    internal static void Clear()
    {
        billingSupportedEvent = null;
        purchaseSucceededEvent = null;
        IABAndroid.Requested.Clear();
    }

    private void Update()
    {
        if (!_reported)
        {
            _reported = true;
            billingSupportedEvent?.Invoke(true);
        }
    }

    /// <summary>
    /// The store's message for a completed purchase.
    /// </summary>
    public void purchaseSucceeded(string productId)
    {
        purchaseSucceededEvent?.Invoke(productId);
    }
}
