/*
 * Runs in-app purchases through Unity IAP as the store listener. Awake registers every catalog
 * entry, and OnInitialized stores the controller that BuyProductID later uses. The store then
 * calls ProcessPurchase, which can validate the receipt locally. It then either grants the product
 * at once or hands the receipt to a coroutine that checks it with a server. TakePurchasedProduct
 * grants gems or money, saves the player data, confirms the purchase, refreshes the UI and logs
 * the sale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine.Analytics;

public class DDIAPManager : MonoBehaviour, IStoreListener {
	public static DDIAPManager Instance;

	/// <summary>
	/// When set, ProcessPurchase checks the receipt with CrossPlatformValidator, and a receipt that
	/// fails raises IAPSecurityException, which blocks the grant.
	/// </summary>
	[SerializeField]
	private bool m_doLocalValidation;
	/// <summary>
	/// When set, granting waits for the server at m_remoteValidationURL and the purchase is
	/// returned as pending until then.
	/// </summary>
	[SerializeField]
	private bool m_doRemoteValidation;
	[SerializeField]
	private string m_remoteValidationURL;

	/// <summary>
	/// Catalog registered with the store; TakePurchasedProduct matches its IAPItemId values against
	/// purchased product ids to decide what to grant.
	/// </summary>
	public DDIAPItemInfo[] m_iapItemInfoList;

	private IStoreController m_storeController;
	private IExtensionProvider m_storeExtensionProvider;

	private void Awake() {
		Instance = this;
		if(m_storeController == null) {
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() {
		if(IsInitialized()) {
			return;
		}

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for(int i = 0; i < m_iapItemInfoList.Length; i++) {
			// Each product is registered under its shared id with its Apple and Google ids; the
			// Google Play product type is passed for both stores.
			builder.AddProduct(m_iapItemInfoList[i].IAPItemId, m_iapItemInfoList[i].GooglePlayIAPProductType, new IDs() {
				{ m_iapItemInfoList[i].AppstoreIAPItemId, AppleAppStore.Name },
				{ m_iapItemInfoList[i].GooglePlayIAPItemId, GooglePlay.Name },
			});
		}

		// Initialisation is asynchronous; the store later calls OnInitialized or
		// OnInitializeFailed on this listener.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// OnInitialized sets both references together; until then, purchase calls only log that the
	/// store is not initialised.
	/// </summary>
	public bool IsInitialized() {
		return m_storeController != null && m_storeExtensionProvider != null;
	}

	/// <summary>
	/// Before returning the store's products, caches each matching item's localized title, cut
	/// before the first "(" when it appears after position 0. Example: "100 Gems (Game)" becomes
	/// "100 Gems " with the trailing space kept; a title that starts with "(" is kept whole.
	/// Returns null until initialised.
	/// </summary>
	public Product[] GetProductList() {
		if(IsInitialized()) {
			foreach(Product product in m_storeController.products.all) {
				for(int i = 0; i < m_iapItemInfoList.Length; i++) {
					if(m_iapItemInfoList[i].IAPItemId.Equals(product.definition.id)) {
						if(product.metadata.localizedTitle.IndexOf("(") > 0) {
							m_iapItemInfoList[i].m_iapItemRemoteTitle = product.metadata.localizedTitle.Substring(0, product.metadata.localizedTitle.IndexOf("("));
						} else {
							m_iapItemInfoList[i].m_iapItemRemoteTitle = product.metadata.localizedTitle;
						}
					}
				}
			}
			return m_storeController.products.all;
		} else {
			return null;
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		m_storeController = controller;
		m_storeExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error) { }

	/// <summary>
	/// Starts a store purchase only for a known product that can be bought. Each outcome, including
	/// a thrown exception, is logged as its own IAP event. The result arrives later through
	/// ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void BuyProductID(string productId) {
		try {
			if(IsInitialized()) {
				Product product = m_storeController.products.WithID(productId);

				if(product != null && product.availableToPurchase) {
					m_storeController.InitiatePurchase(product);
					DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Try, productId, 0);
				} else {
					DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Fail_NotFound, productId, 0);
				}
			} else {
				DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Fail_NotInitialized, productId, 0);
			}
		} catch(System.Exception) {
			DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Exception, productId, 0);
		}
	}

	/// <summary>
	/// The store calls this for each purchase. A receipt that fails local validation shows an error
	/// dialog and is completed without a grant. With remote validation the grant moves to a
	/// coroutine and Pending is returned, so the store keeps the transaction open until
	/// ConfirmPendingPurchase. Otherwise the product is granted at once and Complete is returned.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		bool validPurchase = true;
		// The validator is built from the embedded store key data and this app's identifier, which
		// the receipts are checked against.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

		try {
			if(m_doLocalValidation) {
				var result = validator.Validate(args.purchasedProduct.receipt);
				foreach(IPurchaseReceipt productReceipt in result) {
					GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
					if(null != google) { }

					AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
					if(null != apple) { }
				}
			}

			if(m_doRemoteValidation) {
				StartCoroutine(CoRemoteReceiptValidation(new string[] { args.purchasedProduct.definition.id, args.purchasedProduct.receipt }));
				return PurchaseProcessingResult.Pending;
			} else {
				TakePurchasedProduct(args.purchasedProduct.definition.id, args.purchasedProduct.receipt);
			}
		} catch(IAPSecurityException) {
			validPurchase = false;
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("Common.IAPValidationFailed"), DDLocalizationManager.GetText("Common.OK"), null);
			DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_WrongTry, string.Empty, 0);
		}

		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Posts the receipt as the form field "receipt" while the loading lock panel blocks input. The
	/// JSON reply is checked in order: success "0" means not validated, purchaseState "1" means
	/// cancelled, and anything else counts as valid. A valid reply grants the product only when
	/// consumptionState is "0"; any other consumptionState grants nothing and shows no dialog.
	/// </summary>
	private IEnumerator CoRemoteReceiptValidation(string[] args) {
		bool validationResult = false;

		DDLoadingLockPanel.Instance.Activate();
		DDLoadingLockPanel.Instance.ShowLoadingText(DDLocalizationManager.GetText("Common.DuringIAPValidation"));

		string productId = args[0];
		string receipt = args[1];

		WWWForm postDataForm = new WWWForm();
		postDataForm.AddField("receipt", args[1]);

		WWW www = new WWW(m_remoteValidationURL, postDataForm);
		yield return www;

		// On a network error nothing is granted, logged or shown, and the purchase is left
		// unconfirmed.
		if(www.error != null) {
			// No Network
		} else {
			Hashtable dic = (Hashtable)DDMiniJSON.JsonDecode(www.text);

			if(dic == null) {
				DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_RemoteValidationFailed, string.Empty, 0);
				validationResult = false;
			} else {
				if(dic["success"].ToString() == "0") {
					// Not Validated
					DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_RemoteValidationNotValidated, string.Empty, 0);
					validationResult= false;
				} else if(dic["purchaseState"].ToString() == "1") {
					// Canceled
					DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_RemoteValidationNotValidated, string.Empty, 0);
					validationResult = false;
				} else {
					// Purchased
					validationResult = true;

					if(dic["consumptionState"].ToString() == "0") {
						TakePurchasedProduct(productId, receipt);
					}
				}
			}

			// Every rejected reply logs a failure with the product id and shows the
			// validation-failed dialog.
			if(!validationResult) {
				DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Fail_Unrecognized, productId, 0);
				DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("Common.IAPValidationFailed"), DDLocalizationManager.GetText("Common.OK"), null);
			}
		}
		
		// Both the network-error path and the reply path reach this line, which releases the lock
		// panel.
		DDLoadingLockPanel.Instance.Deactivate();
	}

	/// <summary>
	/// Hides the loading lock panel and logs the id of the failed product.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		DDLoadingLockPanel.Instance.Deactivate();
		DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Fail, product.definition.id, 0);
	}

	/// <summary>
	/// Grants the catalog entry whose id equals productId exactly; an unknown id does nothing and
	/// leaves the purchase unconfirmed. Ids containing "remove" grant no currency here, ids
	/// containing "gem" add gems, and all other ids grant money equal to that many seconds of
	/// earnings.
	/// </summary>
	private void TakePurchasedProduct(string productId, string receipt) {
		for(int i = 0; i < m_iapItemInfoList.Length; i++) {
			if(string.Equals(productId, m_iapItemInfoList[i].IAPItemId, System.StringComparison.Ordinal)) {
				if(productId.IndexOf("remove") > -1) {
				} else if(productId.IndexOf("gem") > -1) {
					int amount = m_iapItemInfoList[i].IAPItemBaseAmount + m_iapItemInfoList[i].IAPItemExtraAmount;
					DDPlayerData.AddGem(amount);
					DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, amount.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), true, DDLocalizationManager.GetText("DialogPanel.IAPBought"), DDLocalizationManager.GetText("Common.OK"), null);
				} else {
					// Example: base 3000 and extra 600 at 50 earned per second without booster
					// give 50 * 3600 = 180000 money.
					ulong amount = (ulong)(m_iapItemInfoList[i].IAPItemBaseAmount + m_iapItemInfoList[i].IAPItemExtraAmount);
					BigInteger totalAmount = DDPlayerData.TotalEarningPerSecWithoutBooster * amount;
					DDPlayerData.AddMoney(totalAmount);
					DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Money, DDUtil.GetKoreanAmountString(totalAmount) + " " + DDLocalizationManager.GetText("Common.MoneyUnit"), true, DDLocalizationManager.GetText("DialogPanel.IAPBought"), DDLocalizationManager.GetText("Common.OK"), null);
				}

				// The grant is saved before the store purchase is confirmed; after that the UI is
				// refreshed and the sale is reported to Unity Analytics in USD.
				DDPlayerData.SaveToPrefs();
				m_storeController.ConfirmPendingPurchase(m_storeController.products.WithID(productId));
				DDScene.CurrentScene.RefreshAllUI();
				Analytics.Transaction(productId, m_iapItemInfoList[i].IAPItemPriceForLog, "USD", receipt, null);
				DDGAManager.Instance.LogEvent(GACategoryCodes.IAP, GAActionCodes.IAP_Success, productId, 0);

				break;
			}
		}
	}
}
