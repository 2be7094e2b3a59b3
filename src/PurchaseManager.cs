/*
 * Sets up the store for one non-consumable product (product), starts its purchase from the buy
 * button (BuyNonConsumable) and raises OnPurchaseNonConsumable when the store reports it bought.
 * A declined purchase changes nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class PurchaseManager : MonoBehaviour, IStoreListener {
public delegate void OnSuccessNonConsumable(PurchaseEventArgs args);
public static event OnSuccessNonConsumable OnPurchaseNonConsumable;
public string product;
IStoreController controller;
void Awake () {
ConfigurationBuilder builder=ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
builder.AddProduct(product,ProductType.NonConsumable);
UnityPurchasing.Initialize(this,builder);
}
public void BuyNonConsumable () {
if(controller!=null)controller.InitiatePurchase(product);
}
public void OnInitialized (IStoreController _controller, IExtensionProvider extensions) {
controller=_controller;
}
public void OnInitializeFailed (InitializationFailureReason error) {
}
public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
if(args.purchasedProduct.definition.id==product&&OnPurchaseNonConsumable!=null)OnPurchaseNonConsumable(args);
return PurchaseProcessingResult.Complete;
}
public void OnPurchaseFailed (Product _product, PurchaseFailureReason reason) {
}
}
