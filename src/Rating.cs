/*
 * Backs the rating dialog. Start caches the dialog and sets the "Rate" object pulsing. Each public
 * method clears GameManager.Instance.isRatingDialog, which releases the menu buttons that MainMenu
 * blocks. rateUs also slides the dialog away, stores RatingDialogs and the time, then opens the
 * store page for the current AndroidStore. SendEmail slides it away and opens a mail link.
 * destroyDialog removes it. Only rateUs sets RatingDialogs, so after the other two MainMenu shows
 * the dialog again on the next visit.
 */
using UnityEngine;

public class Rating : MonoBehaviour
{
		GameObject rateUsDialog;
		
		// Use this for initialization
		void Start ()
		{
				rateUsDialog = GameObject.Find ("RatingDialog");
				iTween.ScaleTo (GameObject.Find ("Rate"), iTween.Hash ("x", 0.98, "loopType", iTween.LoopType.pingPong, "speed", 0.1f, "easeType", iTween.EaseType.linear));
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}
		
		public void SendEmail ()
		{
				GameManager.Instance.isRatingDialog = false;
				// Slides the dialog off to x = -12 over 0.5 s, keeping its current height.
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-12f, gameObject.transform.position.y, 0f), "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", gameObject));
				string subject = MyEscapeURL ("Feeback: Beach Food Court | v1.0.1 | Google");
				if (GSSdk.Instance.androidStore == AndroidStore.Amazon) {
						subject = MyEscapeURL ("Feeback: Beach Food Court | v1.0.1 | Amazon");
				}
				string email = GSSdk.Instance.supportEmail;
				string body = MyEscapeURL ("");
				Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
		}
		
		string MyEscapeURL (string url)
		{
				return WWW.EscapeURL (url).Replace ("+", "%20");
		}
		
		public void rateUs ()
		{
				GameManager.Instance.isRatingDialog = false;
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-8f, gameObject.transform.position.y, 0f), "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", gameObject));
				// RatingDialogs is what makes ShowRateUsDialog stop showing the dialog on later
				// visits.
				PlayerPrefsX.SetBool ("RatingDialogs", true);
				PlayerPrefs.SetString ("RatingDate", System.DateTime.Now.ToString ());
				if (GSSdk.Instance.androidStore == AndroidStore.Amazon) {
						Application.OpenURL ("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Example%20Games&node=2350149011");
				} else {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.beach.party.food.marker");
				}
		}
		
		/// <summary>
		/// Destroys the dialog outright instead of sliding it away.
		/// </summary>
		public void destroyDialog ()
		{
				GameManager.Instance.isRatingDialog = false;
				Destroy (GameObject.Find ("RatingDialog"));
		}
}
