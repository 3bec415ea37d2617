/*
 * Drives a character shop screen. On Start it shows the saved selection and the coin balance, and
 * makes the Android back button call OnClickHome. Select keeps the chosen index and updates the
 * model, the icon sprites, the price display and one of three action buttons, based on whether
 * GameData marks the character as owned and selected. SelectCharacter and BuyCharacter then act on
 * the index kept by the last Select call. When a purchase lacks coins, a panel opens that can lead
 * to the IAP prefab.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class CharacterStore : MonoBehaviour {

	/// <summary>
	/// Its characters array sets the loop length in ChooseCharacterModelAndIcon, so charactersIcons
	/// and both sprite arrays need at least as many entries.
	/// </summary>
	[SerializeField]
	UICharacterChoosing charactersModels;

	/// <summary>
	/// Indexed by character number, and read only when that character is not yet available.
	/// </summary>
	[SerializeField]
	ObscuredInt[] charactersPrices;

	[Header ("UI Settings")]
	[SerializeField]
	GameObject getMoreCoinsPanel;
	[SerializeField]
	TextMeshProUGUI coinsText;
	[SerializeField]
	TextMeshProUGUI priceText;
	[SerializeField]
	Image[] charactersIcons;
	[SerializeField]
	Sprite[] charactersIconsSelected;
	[SerializeField]
	Sprite[] charactersIconsUnSelected;
	/// <summary>
	/// ChooseActioButton shows exactly one of these by index. Select uses 0 for locked, 1 for owned
	/// but not selected, and 2 for the current selection.
	/// </summary>
	[SerializeField]
	GameObject[] actionButtons;

    public GameObject IAPPrefab;

    public GameObject priceImage;

    public GameObject buyTitle;

    [Header ("Characters Details")]
    [SerializeField]
	ObscuredInt selectCharacterNum = 0;

	/// <summary>
	/// Lets the first Select, run from Start, stay silent, so the button sound plays only on later
	/// choices.
	/// </summary>
	bool shopJustOpened = true;

	void Start () {
		Select(GameData.sharedInstance.selectedCharacter);
		coinsText.text = GameData.sharedInstance.coinsAmount.ToString ();

		AndroidBackButtonHandler.Instance.SetCurrentGameObject(gameObject);
		AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickHome", true, false);
	}

	public void Select (int numCharacter){
        

        if (shopJustOpened)
        {
            shopJustOpened = false;
        }else{
            AudioManager.Instance.PlayButtonSound();
        }

        selectCharacterNum = numCharacter;

		ChooseCharacterModelAndIcon (numCharacter);

		// numCharacter must lie within charactersAvailability, charactersPrices and the icon
		// arrays.
		if (GameData.sharedInstance.charactersAvailability [numCharacter]) {

			if ((int)GameData.sharedInstance.selectedCharacter == numCharacter) {
				ChooseActioButton (2);
				priceText.text = "____";
			} else {
				ChooseActioButton (1);
				priceText.text = "____";
			} 

            priceImage.SetActive(false);
            buyTitle.SetActive(false);
        } else {
			ChooseActioButton (0);
			priceText.text = charactersPrices [numCharacter].ToString();
            priceImage.SetActive(true);
            buyTitle.SetActive(true);
        }
	}

	public void ChooseCharacterModelAndIcon (int numCharacter) {
		// Example: with four models and numCharacter 2, index 2 is activated with its selected
		// sprite, while 0, 1 and 3 are hidden and get unselected sprites.
		for(int i = 0; i < charactersModels.characters.Length; i++) {
			if(i == numCharacter) {
				charactersModels.characters [i].SetActive (true);
				charactersIcons [i].sprite = charactersIconsSelected [i];
				continue;
			} else {
				charactersModels.characters [i].SetActive (false);
				charactersIcons [i].sprite = charactersIconsUnSelected [i];
			}
		}
	}

	public void ChooseActioButton(int actionNum){
		for(int i = 0; i < actionButtons.Length; i++) {
			if(i == actionNum) {
				actionButtons [i].SetActive (true);
				continue;
			} else {
				actionButtons [i].SetActive (false);
			}
		}
	}

	public void SelectCharacter (){

		AudioManager.Instance.PlayButtonSound();

		// Persists the choice, and button 2 follows because this character is now the current one.
		GameData.sharedInstance.UpdateCharcaterSelected (selectCharacterNum);
		ChooseActioButton (2);
	}

	public void BuyCharacter () {

		AudioManager.Instance.PlayButtonSound ();

		// Example: with 150 coins and a price of 100, UpdateCoins(-100) leaves 50, the character
		// is marked bought and button 1 appears (owned, not yet selected). With 80 coins the
		// get-more-coins panel opens instead.
		if (GameData.sharedInstance.coinsAmount >= charactersPrices [selectCharacterNum] ) {
			GameData.sharedInstance.UpdateCoins (-charactersPrices [selectCharacterNum]);
			GameData.sharedInstance.BuyNewCharacter (selectCharacterNum);
			ChooseActioButton (1);
			// The label is reread from GameData after the deduction, so it shows the stored
			// balance.
			coinsText.text = GameData.sharedInstance.coinsAmount.ToString ();

            priceImage.SetActive(false);
            buyTitle.SetActive(false);
        }
		else {
			getMoreCoinsPanel.SetActive(true);
		}
	}

	public void HideGetMoreCoinsPanel (){
		getMoreCoinsPanel.SetActive(false);
	}

	public void OnClickCancelBuyExtraCoins () {
		AudioManager.Instance.PlayButtonSound();
		HideGetMoreCoinsPanel ();
	}

	public void OnClickBuyExtraCoins (){
		// The panel is closed before the IAP canvas is created, so the two are not shown together.
		HideGetMoreCoinsPanel ();
		OnClickIAPButton ();
	}

    public void OnClickHome()
    {
        AudioManager.Instance.PlayButtonSound();
        Utilities.Instance.LoadScene("Main");
    }

    public void OnClickIAPButton (){
		AudioManager.Instance.PlayButtonSound();

		// The instance is parented to this object without keeping world position, and it gets
		// coinsText so it can refresh the balance shown here.
		GameObject tempObject = Instantiate (IAPPrefab, transform, false);
		tempObject.GetComponent<IAPCanvasManager> ().SetCoinTextReference (coinsText);

	}
		
}
