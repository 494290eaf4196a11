using UnityEngine;

public class BuyPremiumButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPress () {
		// The product id must match the one registered with the purchasing setup.
		InAppPurchasing.instance.InitiatePurchase ("premium_access");
	}
}
