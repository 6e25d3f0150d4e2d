/*
 * Runs the main menu scene. Start launches looping background tweens, hides the exit dialog,
 * starts the logo pulse, the button slide-in and the rate-us check, then activates Google Play
 * Games and signs in through Social. Most button handlers check two shared flags, the local
 * isExitDialogShown and GameManager.Instance.isRatingDialog, and do nothing while either is set,
 * so one overlay blocks the rest. Leaving goes through Application.LoadLevel to the game or store
 * scene, with GameManager flags set first.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
		GameObject exitDialog;
		
		/// <summary>
		/// Current help page, kept between 1 and 3 by CancelHelp; it picks the sprite "help1" to
		/// "help3" and is not reset when the dialog closes, so reopening shows the last page
		/// viewed.
		/// </summary>
		int helpCount=1;
		
		/// <summary>
		/// Set by the help dialog, the play button and the exit dialog alike, so it marks any menu
		/// overlay as open, not just the exit prompt.
		/// </summary>
		private bool isExitDialogShown;
		GameObject rayObj;
		
		bool isMute;
		
		// Use this for initialization

		void Start ()
		{
				iTween.RotateTo (GameObject.Find ("plant"), iTween.Hash ("z", 10.22f, "time", 9f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
				iTween.MoveTo (GameObject.Find ("Birds"), iTween.Hash ("x", -11.38f, "time", 5.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				iTween.MoveTo (GameObject.Find ("Cloud"), iTween.Hash ("x", 7.9f, "time", 22.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				iTween.MoveTo (GameObject.Find ("logo"), iTween.Hash ("x", -2.064185f, "y", 1.06478f, "time", 1.5f, "easetype", iTween.EaseType.linear));
				GSSdk.Instance.LogScreen ("On main menu");
				exitDialog = GameObject.Find ("exitDialog");
				
				// Cleared on arriving here and set true just before the store and remove-ads
				// buttons load StoreScene.
				GameManager.Instance.isMainMenu=false;
				GameObject.Find ("blackSheet").renderer.enabled = false;
				GameObject.Find ("morefun").GetComponent<tk2dButton> ().enabled = true;
				GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = true;
				// The exit dialog and its two buttons start hidden and disabled; Update and exitNo
				// switch the same set of objects on and off together.
				GameObject.Find ("exitDialog").renderer.enabled = false;
				GameObject.Find ("noBtn").renderer.enabled = false;
				GameObject.Find ("yesBtn").renderer.enabled = false;
				iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", gameObject));
				GameObject.Find ("noBtn").GetComponent<tk2dButton> ().enabled = false;
				GameObject.Find ("yesBtn").GetComponent<tk2dButton> ().enabled = false;
				
		
				GSSdk.Instance.ShowSequence (0);
				// Starts the logo pulse chain in which titleAnim1 and titleAnim2 call each other.
				titleAnim1 ();
				StartCoroutine (moveButtons ());
				StartCoroutine (ShowRateUsDialog ());
				GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
					// Activate the Google Play Games platform
				GooglePlayGames.PlayGamesPlatform.Activate();
				// Authenticate and register a callback
				// This call needs to be made before we can proceed to other calls in the Social API
				Social.localUser.Authenticate ((bool success) => {
						if (success) {
								Debug.Log ("Login Sucess");
						} else {
								Debug.Log ("Login failed");
						}
						return;
				});
		
		}

		/// <summary>
		/// Staggers the slide-in: morefun starts after 0.3 s and helpBtn 0.3 s later, each taking
		/// 0.7 s.
		/// </summary>
		IEnumerator moveButtons ()
		{
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (GameObject.Find ("morefun"), iTween.Hash ("x", -2.07f, "easeType", iTween.EaseType.easeInOutBack, "time", 0.7f, "oncompletetarget", gameObject));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (GameObject.Find ("helpBtn"), iTween.Hash ("x", -3.68f, "easeType", iTween.EaseType.easeInOutBack, "time", 0.7f, "oncompletetarget", gameObject));		
		}
	
	
		/// <summary>
		/// Shows the rating dialog only when "RatingDialogs" is false and "isRatingFirstTime" is
		/// true. The first visit sees isRatingFirstTime false, skips, and sets it; each later visit
		/// shows the dialog until Rating.rateUs sets RatingDialogs. isRatingDialog is raised before
		/// the 1 s wait, so other buttons stay blocked while the dialog is still arriving.
		/// </summary>
		public IEnumerator ShowRateUsDialog ()
		{
				if (!PlayerPrefsX.GetBool ("RatingDialogs") && (PlayerPrefsX.GetBool ("isRatingFirstTime"))) {
						GameObject.Find ("DIALOGUE BOX POP").GetComponent<AudioSource> ().Play ();
						GameManager.Instance.isRatingDialog = true;
						yield return new WaitForSeconds (1.0f);
						iTween.MoveTo (GameObject.Find ("RatingDialog"), iTween.Hash ("position", new Vector3 (0, 0, 0), "easeType", iTween.EaseType.easeOutBounce, "time", 1f, "oncompletetarget", gameObject));
				}
				// Runs after the wait when the dialog is shown, and at once otherwise.
				PlayerPrefsX.SetBool ("isRatingFirstTime", true);		
		}
		
		void helpPressed ()
		{
				// Help takes the shared overlay flag, which CancelHelp clears only for the
				// "cancel" button.
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						isExitDialogShown = true;
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
						GameObject.Find ("playText").renderer.enabled = true;
						GSSdk.Instance.LogScreen ("help button");
						iTween.MoveTo (GameObject.Find ("HelpDialog"), iTween.Hash ("x", 0f, "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f));
				}		
		}
		
		/// <summary>
		/// Chooses the action by substring of the pressed object's name, testing "cancel", then
		/// "next", then "back". Going from page 1, next shows page 2 and reveals backHelp; next
		/// again shows page 3 and hides nextHelp. Back undoes each step and hides backHelp at page
		/// 1.
		/// </summary>
		void CancelHelp (GameObject sender)
		{
				if (sender.name.Contains ("cancel")) {
						isExitDialogShown = false;
						iTween.MoveTo (GameObject.Find ("HelpDialog"), iTween.Hash ("x", 13f, "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f));
				} else if (sender.name.Contains ("next")) {
						if (helpCount < 3) {
								helpCount++;
								GameObject.Find ("helpSpr").GetComponent<tk2dSprite> ().SetSprite ("help" + helpCount);
								GameObject.Find ("backHelp").renderer.enabled = true;
								GameObject.Find ("backHelp").GetComponent<tk2dButton> ().enabled = true;
				
								if (helpCount == 3) {
										GameObject.Find ("nextHelp").renderer.enabled = false;
										GameObject.Find ("nextHelp").GetComponent<tk2dButton> ().enabled = false;
								}
						}
				} else if (sender.name.Contains ("back")) {
						if (helpCount > 1) {
								helpCount--;
								GameObject.Find ("nextHelp").renderer.enabled = true;
								GameObject.Find ("nextHelp").GetComponent<tk2dButton> ().enabled = true;
				
								GameObject.Find ("helpSpr").GetComponent<tk2dSprite> ().SetSprite ("help" + helpCount);
						
								if (helpCount == 1) {
										GameObject.Find ("backHelp").renderer.enabled = false;
										GameObject.Find ("backHelp").GetComponent<tk2dButton> ().enabled = false;
								}
						}
				}
		}
		
		
		
		/// <summary>
		/// Sets the overlay flag first so repeated taps during the 0.1 s wait cannot start a second
		/// load; the game state is reset before GameScene replaces this scene.
		/// </summary>
		IEnumerator playBtn ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						isExitDialogShown = true;
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
						GameObject.Find ("playText").renderer.enabled = true;
						GSSdk.Instance.LogScreen ("play button");
						yield return new WaitForSeconds (0.1f);
						GameManager.Instance.isPauseGame = false;
						GameManager.Instance.resetValues ();
						Application.LoadLevel ("GameScene");
				}
		}
		
		/// <summary>
		/// After 0.3 s it moves the bubbles to sorting order -30 and emits the fountain for 8 s,
		/// then starts a logo pulse cycle.
		/// </summary>
		IEnumerator logoBubles ()
		{
				yield return new WaitForSeconds (0.3f);
				GameObject.Find ("logoBubles").renderer.sortingOrder = -30;
				GameObject.Find ("Water Fountain").particleEmitter.emit = true;
				yield return new WaitForSeconds (8f);
				GameObject.Find ("Water Fountain").particleEmitter.emit = false;
				titleAnim1 ();
		}
		
		/// <summary>
		/// Each tween names the other method as its oncomplete, with this object as the target, so
		/// the logo scales 1 to 1.05 and back every 2 s for as long as the scene runs.
		/// </summary>
		void titleAnim1 ()
		{
				iTween.ScaleTo (GameObject.Find ("logo"), iTween.Hash ("x", 1.05, "y", 1.05, "time", 1f, "oncomplete", "titleAnim2", "oncompletetarget", gameObject));
		}

		void titleAnim2 ()
		{
				iTween.ScaleTo (GameObject.Find ("logo"), iTween.Hash ("x", 1, "y", 1, "time", 1f, "oncomplete", "titleAnim1", "oncompletetarget", gameObject));
		}

		// Update is called once per frame
		void Update ()
		{
				// Landscape-left orientation is forced again every frame.
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				// Escape opens the exit dialog only when no overlay is open, and disables morefun
				// and play so taps cannot reach them behind the dialog.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (!isExitDialogShown && !GameManager.Instance.isRatingDialog) {
								isExitDialogShown = true;
								GameObject.Find ("DIALOGUE BOX POP").GetComponent<AudioSource> ().Play ();
								GameObject.Find ("morefun").GetComponent<tk2dButton> ().enabled = false;
								GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = false;
								Debug.Log ("It is in update");
								GameObject.Find ("exitDialog").renderer.enabled = true;
								GameObject.Find ("noBtn").renderer.enabled = true;
								GameObject.Find ("yesBtn").renderer.enabled = true;
								iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", gameObject));
								GameObject.Find ("noBtn").GetComponent<tk2dButton> ().enabled = true;
								GameObject.Find ("yesBtn").GetComponent<tk2dButton> ().enabled = true;
						}
				}
		}
		
		/// <summary>
		/// Restores the state Start sets up: exit dialog hidden, its buttons disabled, the main
		/// buttons enabled, and the overlay flag released.
		/// </summary>
		void exitNo ()
		{
				isExitDialogShown = false;
				GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("morefun").GetComponent<tk2dButton> ().enabled = true;
				GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = true;
				Debug.Log ("It is in update");
				GameObject.Find ("exitDialog").renderer.enabled = false;
				GameObject.Find ("noBtn").renderer.enabled = false;
				GameObject.Find ("yesBtn").renderer.enabled = false;
				iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", gameObject));
				GameObject.Find ("noBtn").GetComponent<tk2dButton> ().enabled = false;
				GameObject.Find ("yesBtn").GetComponent<tk2dButton> ().enabled = false;
		}
		
		void removeAdsBtn ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
						GSSdk.Instance.LogScreen ("removeAds Button Clicked");
						Debug.Log ("remove ads button pressed");
						GameManager.Instance.isMainMenu = true;
						Application.LoadLevel ("StoreScene");
				}
		}
		
		
		/// <summary>
		/// Clears the flag before quitting; Application.Quit has no effect in the editor, so the
		/// menu stays up there.
		/// </summary>
		void exitYes ()
		{
				GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
				isExitDialogShown = false;
				GSSdk.Instance.LogScreen ("Exit Clicked");
				Application.Quit ();
		}
		
		public void buttonPressed ()
		{
				Debug.Log ("button pressed");
				// Loads by build index rather than scene name, so it depends on the order of
				// scenes in the build settings.
				Application.LoadLevel (2);
		}
		
		public void storeButtonPressed ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						GSSdk.Instance.LogScreen ("Store Button Clicked");
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
						Debug.Log ("Store button pressed");
						GameManager.Instance.isMainMenu = true;
						Application.LoadLevel ("StoreScene");
				}
		}

		public void restoreButtonPressed ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						Debug.Log ("Re Store button pressed");
						// Asks Soomla to restore earlier purchases; nothing here waits for or
						// handles the result.
						Soomla.Store.SoomlaStore.RestoreTransactions ();
				}
		}

		public void removeAdsButtonPressed ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						GSSdk.Instance.LogScreen ("Remove Ads Button Clicked");
						Debug.Log ("Remove Ads button pressed");
						GameManager.Instance.isMainMenu = true;
						// The sound line after LoadLevel still runs within this call.
						Application.LoadLevel ("StoreScene");
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
				
				}
				
		}

		
		public void moreGamesButtonPressed ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
						GSSdk.Instance.LogScreen ("More Fun Button Clicked");
						// The AndroidStore.Amazon build opens a store search page in the browser;
						// other builds go through AdsHandler instead.
						if (GSSdk.Instance.androidStore == AndroidStore.Amazon) {
								Application.OpenURL ("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Example%20Games&node=2350149011");
						} else {
								AdsHandler.Instance.LoadVinegarMoreFun ();
						}
				}
		}
		
		void Leaderboard ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						Debug.Log ("top sale btn pressed");
						Social.ShowLeaderboardUI ();
				}
		}
		
		void soundBtn ()
		{
				if (!GameManager.Instance.isRatingDialog && !isExitDialogShown) {
						// The toggle is decided by the stored IS_MUTE value, and
						// AudioListener.pause is updated to match so every sound stops or resumes
						// together.
						if (!PlayerPrefsX.GetBool ("IS_MUTE")) {
								PlayerPrefsX.SetBool ("IS_MUTE", true);
								GameObject.Find ("sound").GetComponent<tk2dSprite> ().SetSprite ("sound-off");	
								AudioListener.pause = true;
								
						} else {
								PlayerPrefsX.SetBool ("IS_MUTE", false);
								GameObject.Find ("sound").GetComponent<tk2dSprite> ().SetSprite ("sound");	
								AudioListener.pause = false;
								
						}
				}
		}
}
