/*
 * Callback interface that receives a price as a string through OnPriceSucess.
 */
using UnityEngine;

namespace IAP
{
    public interface IIAPPriceCallback
    {
        void OnPriceSucess(string price);
    }
}
