/*
 * Callback interface for purchase success or failure, each reporting the item id.
 */
using UnityEngine;

namespace IAP
{
    public interface IIAPResultCallback
    {
        void OnIAPSucess(int iapItemId);
        void OnIAPFailed(int iapItemId);
    }
}
