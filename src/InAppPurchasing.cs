/*
 * Sells non-consumable products through Unity IAP. Start registers each paid-DLC chapter's product
 * id plus a fixed premium id, then starts initialization with this component as listener.
 * Purchases can begin only after OnInitialized has stored the controller; before that,
 * InitiatePurchase just logs. A completed purchase becomes a saved PlayerPrefs flag keyed by
 * product id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppPurchasing : MonoBehaviour, IStoreListener {

	public static InAppPurchasing instance;

	private IStoreController storeController;

	void Awake () {
		instance = this;
	}

	// Chapter.array is ready after Game's Awake, so the store starts here.
	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		foreach (Chapter chapter in Chapter.array) {
			if (chapter.type == Chapter.TYPE_PAID_DLC) {
				builder.AddProduct(chapter.productId, ProductType.NonConsumable);
			}
		}
		builder.AddProduct("premium_access", ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}

	public void InitiatePurchase (string productId) {
		if (storeController == null) {
			Debug.Log("Purchase " + productId + " not started: store not initialized");
			return;
		}
		storeController.InitiatePurchase(productId);
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log("Store initialization failed: " + error);
	}

	// Game.CheckPurchase reads "purchase-" + productId.
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e) {
		// For example "premium_access" sets "purchase-premium_access" to 1, and Complete tells the
		// store nothing is left to confirm.
		PlayerPrefs.SetInt("purchase-" + e.purchasedProduct.definition.id, 1);
		PlayerPrefs.Save();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
		Debug.Log("Purchase " + product.definition.id + " failed: " + reason);
	}
}
