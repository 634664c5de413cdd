/*
 * Contract for starting a purchase or a price lookup by item id, each call taking the callback
 * object for its result.
 */
using UnityEngine;

namespace IAP
{
    public interface IIAPImplement
    {
        void RequestIAP(int iapItemId, IIAPResultCallback resultCallback);
        void RequestPrice(int iapItemId, IIAPPriceCallback resultCallback);
    }
}
