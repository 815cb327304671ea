// Stand-in for the store billing plug-in (global IAPInternal), written from the calls in
// src/IAP.cs. Every purchase answers unpaid; only a test's own call to
// ApproveNextPurchaseForTest makes the next one succeed.
using UnityEngine;

public class IAPInternal
{
    private static IAPInternal current;

    private BuyComplete buyComplete;

    private BuyFailed buyFailed;

    private RemoveAdSuccess removeSuccess;

    private bool approveNext;

    public static IAPInternal instance
    {
        get
        {
            if (current == null)
            {
                current = new IAPInternal();
            }
            return current;
        }
    }

    public void SetBuyComplete(BuyComplete callback)
    {
        buyComplete = callback;
    }

    public void SetBuyFailed(BuyFailed callback)
    {
        buyFailed = callback;
    }

    public void SetRemoveSuccess(RemoveAdSuccess callback)
    {
        removeSuccess = callback;
    }

    public void BuyProductID(string productID)
    {
        if (approveNext)
        {
            approveNext = false;
            Debug.Log("[IAP] buy " + productID + ": paid (approved by the test)");
            removeSuccess?.Invoke();
            buyComplete?.Invoke();
            return;
        }
        Debug.Log("[IAP] buy " + productID + ": unpaid");
        buyFailed?.Invoke();
    }

    // For tests only: nothing in src/ or the host may call this.
    internal void ApproveNextPurchaseForTest()
    {
        approveNext = true;
    }

    internal static void Reset()
    {
        current = null;
    }
}
