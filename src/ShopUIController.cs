using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// UI controller for the shop. This class manages the wizards scrollview and the coins scrollview.
/// </summary>
public class ShopUIController : MonoBehaviour {

	//UI Items

	/// <summary>
	/// An array of all the elements inside the wizards scrollview.
	/// </summary>
	public GameObject[] wizardbuttons;

	/// <summary>
	/// The parent object of all the coins packs.
	/// </summary>
	public GameObject coinsPanel;

	/// <summary>
	/// The parent object of all the wizards inside the wizards scrollview.
	/// </summary>
	public GameObject wizardsPanel;

	/// <summary>
	/// Whenever a player goes to purchase a coins pack, this is the panel that shows indicating they must wait.
	/// </summary>
	public static GameObject pleaseWaitPanel;

	/// <summary>
	/// When the player successfully purchases a coin pack, this panel is shown.
	/// </summary>
	public static GameObject purchaseSuccessPanel;

	/// <summary>
	/// When a coin pack fails to purchase, this panel shows up.
	/// </summary>
	public static GameObject purchaseFailedPanel;

	//Coins
	/// <summary>
	/// The main text object that displays how many coins your player has.
	/// </summary>
	public Text coinsText;

	/// <summary>
	/// The image that lets the player know which wizard is picked. It is the wizard that stands above the store.
	/// </summary>
	public Image selectedImage;

	/// <summary>
	/// All of the wizard bust pictures. These are referenced when the store is made.
	/// </summary>
	public Sprite[] wizardPics;

	/// <summary>
	/// The states for the in app purchase screens. These are used to determine what panel is being used.
	/// </summary>
	public enum IAPStatus{Start, Buying, Success, Fail, End};

	/// <summary>
	/// A list of all the wizards that have been bought.
	/// </summary>
	public List<bool> acquiredWizard = new List<bool>();

	/// <summary>
	/// A list of how much each wizard costs.
	/// </summary>
	public List<int> costPerWizards = new List<int>();

	/// <summary>
	/// The current status of the IAP buy process.
	/// </summary>
	public static IAPStatus iapStatus;

	/// <summary>
	/// The IAP panels are found by name and kept in static fields, so the static UpdateIAPUI needs
	/// this Start to have run in the loaded scene.
	/// </summary>
	void Start() {

		pleaseWaitPanel = GameObject.Find ("PleaseWaitPanel");
		purchaseSuccessPanel = GameObject.Find ("PurchaseComplete");
		purchaseFailedPanel = GameObject.Find ("PurchaseFailed");
		iapStatus = IAPStatus.Start;
		UpdateIAPUI ();

		// The owned-wizard list is replaced by the saved one, so its Count decides how many
		// buttons Update changes.
		acquiredWizard = PixelData.LoadWizards ();

		Advertisement.debugLevel = Advertisement.DebugLevel.NONE;

	}

	/// <summary>
	/// This tells the UI the current in app purchase stat. Each status corresponds to a different panel with different text.
	/// </summary>
	public static void UpdateIAPUI() {
		// Exactly one panel is shown for Buying, Success or Fail; Start and End hide all three.
		if (iapStatus == IAPStatus.Buying) {
			pleaseWaitPanel.SetActive (true);
		} else {
			pleaseWaitPanel.SetActive (false);
		}

		if (iapStatus == IAPStatus.Success) {
			purchaseSuccessPanel.SetActive (true);
		} else {
			purchaseSuccessPanel.SetActive (false);
		}

		if (iapStatus == IAPStatus.Fail) {
			purchaseFailedPanel.SetActive (true);
		} else {
			purchaseFailedPanel.SetActive (false);
		}

	}

	void Update() {
		//This is simply so we are always updating the prices and button text of the wizards.
		for (int i = 0; i < acquiredWizard.Count; i++) {
			if (acquiredWizard [i]) {
				// Owned wizards show the localized select label; the rest show their price.
				wizardbuttons [i].GetComponentInChildren<TextFromDialougSystem> ().key = "pw.select";
			} else {
				wizardbuttons [i].GetComponentInChildren<Text> ().text = "" + costPerWizards [i];
			}
		}
			
		coinsText.text = PixelData.coins + "";
		// selectedWizard must be a valid index into wizardPics.
		selectedImage.sprite = wizardPics [PixelData.selectedWizard];

	}

	//The following methods open or closed the different popups in the store.
	public void TriggerCoinsPanel() {
		Animator anim = coinsPanel.GetComponent<Animator> ();
		anim.SetBool ("Active", !anim.GetBool ("Active"));
	}

	public void TriggerWizardsPanel() {
		Animator anim = wizardsPanel.GetComponent<Animator> ();
		anim.SetBool ("Active", !anim.GetBool ("Active"));
	}
		
	/// <summary>
	/// This is how we exit the shop screen and return to the last screen. This method saves the coins, wizards and plater prefs.
	/// </summary>
	public void ExitShop() {
		PixelData.SaveWizards (acquiredWizard);
		PixelData.Save ();
		// Falls back to level index 46 when no level was saved before entering the shop.
		Application.LoadLevel(PlayerPrefs.GetInt("levelBeforeShop", 46));
	}


	/// <summary>
	/// This method ends the current IAP screen. This method is called when the 'OK' button is pressed on the success or failed screens.
	/// </summary>
	public void EndIAPProccess() {
		iapStatus = IAPStatus.End;
		UpdateIAPUI ();
	}

	#region Wizards
	public void BuyWizard1() {
		BuyWizard (0);
	}

	public void BuyWizard2() {
		BuyWizard (1);
	}

	public void BuyWizard3() {
		BuyWizard (2);
	}

	public void BuyWizard4() {
		BuyWizard (3);
	}

	public void BuyWizard5() {
		BuyWizard (4);
	}

	public void BuyWizard6() {
		BuyWizard (5);
	}

	public void BuyWizard7() {
		BuyWizard(6);
	}

	public void BuyWizard8() {
		BuyWizard(7);
	}

	/// <summary>
	/// This method buys a wizard and sets the player to access it.
	/// </summary>
	/// <param name="wizard">The index of the wizard you want to try and buy.</param>
	private void BuyWizard(int wizard) {

		// An unowned wizard is bought only if the player has coins and enough of them; an owned
		// one can always be selected.
		if ((PixelData.coins == 0 || PixelData.coins < costPerWizards [wizard]) && !acquiredWizard[wizard])
			return;

		if (acquiredWizard [wizard]) {
			PixelData.SetWizard (wizard);
		} else {
			// A new purchase selects the wizard, takes its cost and saves ownership at once; coins
			// are saved later in ExitShop.
			PixelData.selectedWizard = wizard;
			PixelData.coins -= costPerWizards [wizard];
			acquiredWizard [wizard] = true;
			PixelData.SaveWizards (acquiredWizard);

		}
	}
	#endregion

	#region CoinPacks
	/// <summary>
	/// All three packs only move to Buying and show the wait panel; this class never sets Success
	/// or Fail.
	/// </summary>
	public void BuyCoinPack1() {
		iapStatus = IAPStatus.Buying;
		UpdateIAPUI ();
	}

	public void BuyCoinPack2() {
		iapStatus = IAPStatus.Buying;
		UpdateIAPUI ();
	}


	public void BuyCoinPack3() {
		iapStatus = IAPStatus.Buying;
		UpdateIAPUI ();
	}

	#endregion

}
