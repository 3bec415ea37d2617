/*
 * Runs the in-level UI: the gameplay, pause, game-over/revive and game-end canvases, the live
 * ranking and track bar, coin and lap counters, sound toggle and tutorial hints. GameManager
 * drives the displays through the public Update/Set/Show methods, and the button handlers call
 * back into GameManager. Each screen change repoints AndroidBackButtonHandler at the handler that
 * fits the open screen, so the back key pauses, resumes, quits, cancels a revive or does nothing.
 * Awake builds the name-to-sprite maps that the ranking methods rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ArabicSupport;
using System;

public class LevelCanvasManager : MonoBehaviour {
   private GameManager _GameManager;
   [Header("Canvas references")]
   public GameObject _CanvasGameplay;
   public GameObject _CanvasGameOver;
   public GameObject _RevivePanel;
   public GameObject _GameOverPanel;
   public GameObject _ReviveCoinsButton;
   public GameObject _ReviveVideoButton;
   public GameObject _CanvasGameEnd;
   public GameObject _CanvasPause;
   [Header("Players Images")]
   public Sprite[] playerImagesPng;
   [Header("Players FInal Rank Images")]
   public Sprite[] playerFinalRankImages;
   [Header("Final Ranking Images")]
   public Image[] finalRankingImages;
   [Header("Ranking Images")]
   public Image[] rankingImages;
   [Header("Track Bar References")]
   public Transform trackBar;
   private float trackBarWidth;
   public RectTransform[] trackIconsTransforms;
   /// <summary>
   /// Set by InitTrackBar and used as a divisor in UpdateTrackBarICons, so it must be set to a
   /// non-zero value first.
   /// </summary>
   private float trackLength;
   public Image myPlayerFinalRankingImage;
   public TextMeshProUGUI myPlayerFinalRankingText;
   public TextMeshProUGUI gameEndCoinsText;
   public TextMeshProUGUI lifeText;

   /// <summary>
   /// One animator per ranking slot, in the same order as rankingImages.
   /// </summary>
   private Animator[] rankingAnimators;
   public GameObject countDownObject;
   public GameObject unlockNewLevelObj;
   public GameObject soundOnObj;
   public GameObject soundOffObj;
   public TextMeshProUGUI collectedCoinsText, coinsStoredText;
   public TextMeshProUGUI coinsRevivePriceText;
   public GameObject youWonImage, YouLostImage;

   [Header("Hint References")]
   public GameObject hintPrefab;
   private GameObject currentHint;
   /// <summary>
   /// Remembers which hint ShowHint opened, so ManageHint knows how to finish it.
   /// </summary>
   private string hintType;
   private bool isTutorialLevel;

   public GameObject IAPPrefab;
   public GameObject getMoreCoinsPanel;

   public TextMeshProUGUI currentLapText;


   [Header("Dictionary of Player Prefabs")]
   private Dictionary<string, Sprite> spriteByName = new Dictionary<string, Sprite>();
   private Dictionary<string, Sprite> spritePlayerFinalRankByName = new Dictionary<string, Sprite>();
   private float trackBarIconWidth = 90;

   public GameObject[] reviveCharactersImages;
   public Text lostcounterText;

   /// <summary>
   /// playerImagesPng, playerFinalRankImages and rankingImages must each hold at least as many
   /// entries as GameManager.players, and player names must be unique, or Dictionary.Add throws on
   /// a repeated key.
   /// </summary>
   void Awake() {
      trackBarWidth = trackBar.GetComponent<RectTransform>().sizeDelta.x;
      _GameManager = FindObjectOfType<GameManager>();
      rankingAnimators = new Animator[_GameManager.players.Length];
      for (int i = 0; i < _GameManager.players.Length; i++) {
         spriteByName.Add(_GameManager.players[i].name, playerImagesPng[i]);
         spritePlayerFinalRankByName.Add(_GameManager.players[i].name, playerFinalRankImages[i]);
         rankingAnimators[i] = rankingImages[i].GetComponent<Animator>();
      }
   }

   void Start() {
      // The back key starts out mapped to OnClickPause while the level is being played.
      AndroidBackButtonHandler.Instance.SetCurrentGameObject(this.gameObject);
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickPause", false, false);
      // Level 1 is the tutorial, where jumping only comes through hints (see OnClickJump).
      if (GameData.sharedInstance.GetCurrentLevel() == 1) {
         isTutorialLevel = true;
      } else {
         isTutorialLevel = false;
      }
      UpdateSoundIcons();
      UpdateCollectedCoinsText(0);
      UpdateStoredCoinsText();
      AudioManager.Instance.PlayGameplayMusic();
   }

   public void GameOver(bool isShowRevive, bool isShowVideoButton, bool isShowReviveCoinsButton) {
      if (!isShowRevive) {
         AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickQuit", false, false);

      } else {
         AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickCancelByAndroidBack", false, false);
         // Picks either the first pair or the second pair of revive images, each with roughly even
         // odds; this needs at least four entries.
         if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
            reviveCharactersImages[0].SetActive(true);
            reviveCharactersImages[1].SetActive(true);
            reviveCharactersImages[2].SetActive(false);
            reviveCharactersImages[3].SetActive(false);
         } else {
            reviveCharactersImages[0].SetActive(false);
            reviveCharactersImages[1].SetActive(false);
            reviveCharactersImages[2].SetActive(true);
            reviveCharactersImages[3].SetActive(true);
         }
      }

      _CanvasGameOver.SetActive(true);
      // The revive panel and the plain game-over panel are never shown together.
      _RevivePanel.SetActive(isShowRevive);
      _GameOverPanel.SetActive(!isShowRevive);
      _ReviveVideoButton.SetActive(isShowVideoButton);
      _ReviveCoinsButton.SetActive(isShowReviveCoinsButton);
   }

   /// <summary>
   /// Pressing back on the revive screen is treated the same as choosing "Cancel".
   /// </summary>
   public void OnClickCancelByAndroidBack() {
      AudioManager.Instance.PlayButtonSound();
      OnClickRevive("Cancel");
   }

   public void ReviveDone() {
      _CanvasGameOver.SetActive(false);
   }

   public void EndGame(bool isWin, int coins, bool isUnlockedNewLevel) {
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickQuit", false, false);
      _CanvasGameplay.SetActive(false);
      _CanvasGameEnd.SetActive(true);
      gameEndCoinsText.text = coins.ToString();
      unlockNewLevelObj.GetComponent<Image>().enabled = isUnlockedNewLevel;
      youWonImage.SetActive(isWin);
      YouLostImage.SetActive(!isWin);

      youWonImage.GetComponent<Animator>().Play("You Won Animation Image");
      unlockNewLevelObj.GetComponent<Animator>().Play("New Level Unlocked");
      // Hides the unlock notice on level 6, or after a loss on the newest unlocked level. For
      // example, with 3 levels unlocked and current level 3, a loss hides it.
      if (GameData.sharedInstance.GetCurrentLevel() == 6 || (!isWin && GameData.sharedInstance.GetLevelsUnlockedCount() == GameData.sharedInstance.GetCurrentLevel())) {
         unlockNewLevelObj.SetActive(false);
      }
      if (isWin) {
         AudioManager.Instance.PlayWonSound();
      }
   }

   /// <summary>
   /// rank is a zero-based slot index. Names with no sprite and slots that are not active in the
   /// hierarchy are skipped. The "isPlayer" animator flag marks the slot holding the local player.
   /// </summary>
   public void UpdateRankingImages(int rank, string playerName, bool isPlayer) {
      if (spriteByName.ContainsKey(playerName) && rankingImages[rank].gameObject.activeInHierarchy) {
         rankingImages[rank].sprite = spriteByName[playerName];
         rankingAnimators[rank].SetBool("isPlayer", isPlayer);
      }
   }

   public void UpdateFinalPlayerRankingImage(int rank, string playerName) {
      myPlayerFinalRankingImage.sprite = spritePlayerFinalRankByName[playerName];
      // rank is zero-based, so rank 0 displays as "1".
      myPlayerFinalRankingText.text = (rank + 1).ToString();
   }

   public void InitTrackBar(float newTrackLength, int chosenPlayerIndex) {
      trackLength = newTrackLength;
      // Moving the chosen player's icon to the last sibling draws it on top of the other icons.
      trackIconsTransforms[chosenPlayerIndex].SetAsLastSibling();
   }

   public void UpdateTrackBarICons(int index, float distance) {
      // x = (trackLength - distance) / trackLength * trackBarWidth - trackBarIconWidth. With
      // trackLength 100, distance 25 and width 600, x = 0.75 * 600 - 90 = 360. As distance falls
      // from trackLength to 0, the icon slides from -90 to width - 90. The icon's y position is
      // kept.
      trackIconsTransforms[index].anchoredPosition = new Vector2(((trackLength - distance) / trackLength) * trackBarWidth - trackBarIconWidth, trackIconsTransforms[index].anchoredPosition.y);
   }

   public void OnClickPause() {
      AudioManager.Instance.PlayButtonSound();
      // Only acts while timeScale is exactly 1, so repeated taps while already paused do nothing.
      // This passes false to ResumeOrPause, and OnClickResume passes true.
      if (Time.timeScale == 1) {
         AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickResume", false, false);
         _GameManager.ResumeOrPause(false);
         _CanvasPause.SetActive(true);
         // Brings the pause canvas to the front of its siblings so it covers the other UI.
         _CanvasPause.transform.SetAsLastSibling();
      }
   }

   public void OnClickResume() {
      AudioManager.Instance.PlayButtonSound();
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickPause", false, false);
      _GameManager.ResumeOrPause(true);
      _CanvasPause.SetActive(false);
   }

   public void OnClickQuit() {
      AudioManager.Instance.PlayButtonSound();
      Utilities.Instance.LoadScene("Main");
   }
   public void OnClickRetry() {
      AudioManager.Instance.PlayButtonSound();
      Utilities.Instance.ReloadCurrentScene();
   }

   public void SetFinalRankingImages(int rank, string playerName) {
      // Ranks beyond the number of final ranking slots are ignored, so only the top slots get a
      // sprite.
      if (rank < finalRankingImages.Length) {
         finalRankingImages[rank].sprite = spriteByName[playerName];
      }
   }

   public void OnClickRevive(string type) {
      AudioManager.Instance.PlayButtonSound();
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickPause", false, false);
      // type is passed straight to GameManager. For example, the back key sends "Cancel" through
      // OnClickCancelByAndroidBack.
      _GameManager.ReviveAction(type);
   }

   public void OnClickJump() {
      // While a hint is open, a tap closes the hint instead of jumping directly. Outside the
      // tutorial, the tap jumps straight away.
      if (currentHint != null) {
         ManageHint();
      } else {
         if (!isTutorialLevel) {
            _GameManager.OnClickJump();
         }
      }
   }

   public void SetLifeText(string lifeCount) {
      lifeText.text = lifeCount;
   }

   public void SetCountDownVisibility(bool newActiveState) {
      countDownObject.SetActive(newActiveState);
   }

   public void SetCountDownText(int index) {
      // index selects a child of the countdown object. The child is switched on here and is not
      // switched off by this method.
      countDownObject.transform.GetChild(index).gameObject.SetActive(true);
      countDownObject.transform.GetChild(index).GetComponent<Animator>().Play("CountDown");
   }

   public void OnClickSound() {
      // Toggles the stored setting first, so that the icons and the music choice below read the
      // new value.
      GameData.sharedInstance.UpdateSound();
      UpdateSoundIcons();
      AudioManager.Instance.PlayButtonSound();
      if (GameData.sharedInstance.GetSoundONOFF()) {
         AudioManager.Instance.PlayGameplayMusic();
      } else {
         AudioManager.Instance.StopMusic();
      }
   }

   private void UpdateSoundIcons() {
      bool currentSound = GameData.sharedInstance.GetSoundONOFF();
      print("currentSound:" + currentSound);
      soundOnObj.SetActive(currentSound);
      soundOffObj.SetActive(!currentSound);
   }
   public void UpdateCollectedCoinsText(int newCoinsCount) {
      collectedCoinsText.text = newCoinsCount.ToString();
   }

   public void UpdateStoredCoinsText() {
      coinsStoredText.text = GameData.sharedInstance.GetCoins().ToString();
   }

   public void UpdateCoinsReivePriceText(int newCoinsRevivePrice) {
      coinsRevivePriceText.text = newCoinsRevivePrice.ToString();
   }

   public void ShowHint(string hintName) {
      // Mapping back to "DoNothing" keeps the back key from pausing while the hint is open.
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("DoNothing", false, false);
      hintType = hintName;
      currentHint = Instantiate(hintPrefab, transform, false);
      // hintName must match the name of a child of the hint prefab, because Find returns null
      // otherwise.
      currentHint.transform.Find(hintName).gameObject.SetActive(true);
   }

   private void ManageHint() {
      Destroy(currentHint);
      // GameManager is told the hint is done before the jump is made for a "JUMP" hint, so the tap
      // that closes that hint also counts as the jump.
      _GameManager.HintDone();
      switch (hintType) {
         case "JUMP":
            _GameManager.OnClickJump();
            break;
         case "COIN":

            break;
         case "CHECKPOINT":

            break;
      }
      AndroidBackButtonHandler.Instance.SetCurrentFunctionNameValue("OnClickPause", false, false);
   }

   public void SetlostCounterText(int counter) {
      lostcounterText.text = counter.ToString();
   }

   public void OnClickHasNoCoins(bool isOpenShop) {
      AudioManager.Instance.PlayButtonSound();
      if (isOpenShop) {
         OnClickIAPButton();
      }
      // The panel is always hidden, whether or not the shop was opened.
      ShowHideGetMoreCoinsPanel(false);
   }

   public void ShowHideGetMoreCoinsPanel(bool isShow) {
      getMoreCoinsPanel.SetActive(isShow);
   }

   public void OnClickIAPButton() {
      GameObject IAPCanvas = Instantiate(IAPPrefab, transform, false);
      // Hands over the stored-coins text so the shop canvas can refresh the shown balance.
      IAPCanvas.GetComponent<IAPCanvasManager>().SetCoinTextReference(coinsStoredText);
   }

   public void OnClickNextLevel() {
      AudioManager.Instance.PlayButtonSound();
      // Stores the next level before loading its scene. For example, from level 3 it saves 4 and
      // loads "Level 4", so a scene with that exact name must exist.
      int newNextLevelNumber = GameData.sharedInstance.GetCurrentLevel() + 1;
      GameData.sharedInstance.SetCurrentLevel(newNextLevelNumber);
      Utilities.Instance.LoadScene("Level " + newNextLevelNumber);
   }

   public void SetCurrentLapText(int currentLap, int totalLapsCount) {
      // The shown lap is one less than the value passed in. For example, (2, 3) displays "1/3".
      currentLap = currentLap - 1;
      currentLapText.text = currentLap.ToString() + "/" + totalLapsCount.ToString();
   }
}
