/*
 * Listens for a completed non-consumable purchase, then stores a fixed value under the "Second"
 * key and shows the txt object.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class Purchasing : MonoBehaviour {
public GameObject txt;
void Start () {
PurchaseManager.OnPurchaseNonConsumable+=PurchaseManager_OnPurchaseNonConsumable;
}
void PurchaseManager_OnPurchaseNonConsumable (PurchaseEventArgs args) {
PlayerPrefs.SetInt("Second",29091992);
txt.SetActive(true);
}
}
