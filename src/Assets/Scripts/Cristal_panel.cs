/*
 * Button hook that starts a billing purchase for the given product id.
 */
using UnityEngine;

public class Cristal_panel : MonoBehaviour {

    public void BuyCristal(string _sku)
    {
        GoogleBillingManager.purchase(_sku);
    }
}
