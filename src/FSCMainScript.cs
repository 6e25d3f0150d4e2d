/*
 * Runs the sharing and capture features of the end screen, and keeps one shared component
 * reachable through Instance. Posting a photo is a chain of callbacks: CallFBInit passes
 * OnInitComplete to FB.Init, OnInitComplete hides the buttons and calls CallFBLogin, and
 * LoginCallback either shows the buttons again or starts TakeScreenshot. TakeScreenshot reads the
 * frame, shows the buttons and passes the PNG in a form to FB.API, with Callback as the handler
 * that closes the wait dialog and logs out. Saving a screenshot is split between CaptureScreen,
 * which hides the buttons and writes the file, and screenShotCapture, which hands the folder on
 * and shows the buttons again. FacebookButtonUp and CaptureButtonUp do nothing while
 * GameManager.Instance.isRatingDialog is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.CompilerServices;
using Facebook;

public class FSCMainScript :MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance. Only the getter assigns it, so it stays null until Instance is
	/// first read.
	/// </summary>
	private static FSCMainScript instance;
	/// <summary>
	/// Read only by Callback: when it contains "/picture", a successful post is logged without the
	/// toast.
	/// </summary>
	public string ApiQuery = string.Empty;
	public GameObject BtnHome;
	public GameObject BtnReplay;
	private GameObject BtnCapture;
	public GameObject BtnFacebook;
	private bool once;
	private Vector3 screenPoint;
	private Vector3 offset;

    /// <summary>
    /// Lazily creates the instance through AddComponent on a new GameObject, so it is attached and
    /// its Unity callbacks and coroutines run.
    /// </summary>
    public static FSCMainScript Instance {
        get {
            if (instance==null) {
                instance = new GameObject ("FSCMainScript").AddComponent<FSCMainScript> ();
            }
            return instance;
        }
    }

	// Use this for initialization
	void Start () {
        AdsHandler.Instance.loadAndroidNative();
	}

 
    /// <summary>
    /// Slides FinalSceneObject in over 0.5 s, to x 0.9 in a level whose name contains FridgeScene
    /// and to x -1.39 elsewhere. It holds for 5 s, then slides to x 2.423413 or 0 respectively.
    /// </summary>
    IEnumerator onBtn()
    {
        if (Application.loadedLevelName.Contains("FridgeScene"))
        {
            iTween.MoveTo(GameObject.Find("FinalSceneObject"), iTween.Hash("x", 0.9f, "time", 0.5f));
        }
        else
        {
            iTween.MoveTo(GameObject.Find("FinalSceneObject"), iTween.Hash("x", -1.39f, "time", 0.5f));
        }

        yield return new WaitForSeconds(5.0f);
        if (Application.loadedLevelName.Contains("FridgeScene"))
        {
            iTween.MoveTo(GameObject.Find("FinalSceneObject"), iTween.Hash("x", 2.423413f, "time", 0.5f));
        }
        else
        {
            iTween.MoveTo(GameObject.Find("FinalSceneObject"), iTween.Hash("x", 0.0f, "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
    }

	
	// Update is called once per frame
	void Update () {
	
	}

    public void FacebookButtonUp()
    {
        if (!GameManager.Instance.isRatingDialog)
        {
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            Debug.Log("hello");
            AdsHandler.Instance.loadAndroidNative();
            AdsHandler.Instance.obj.Call("isNetworkOnline");
        }
    }


    public void CaptureButtonUp()
    {
        if (!GameManager.Instance.isRatingDialog)
        {
            Debug.Log("hello");
            CaptureScreen();
            GSSdk.Instance.LogScreen("Capture button click");
        }
    }

    void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity, null);
    }

    /// <summary>
    /// Buttons stay hidden from login until LoginCallback runs. On failure it shows them again; on
    /// success TakeScreenshot shows them once the screen has been read.
    /// </summary>
    void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        disableButtons();
        CallFBLogin();
    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    void CallFBLogin()
    {
        FB.Login("email,publish_actions", LoginCallback);
    }



    void LoginCallback(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
          
           StartCoroutine(TakeScreenshot());
           AdsHandler.Instance.obj.Call("showWaitDialog"); 

        }
        else
        {
            enableButtons();
            Debug.Log("The use is not logged in properly **");
        }
        Debug.Log("LoginCallback****** Called****");

    }


    IEnumerator TakeScreenshot()
    {
        // ReadPixels needs the finished frame, so the read waits for the end of the frame. The
        // buttons hidden in OnInitComplete are therefore missing from the image.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height; 
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        // The buttons come back only after the pixels are copied, so they never appear in the
        // posted picture.
        enableButtons();
	
        byte[] screenshot = tex.EncodeToPNG();
        // The texture is needed only for the PNG bytes, so it is destroyed as soon as they are
        // encoded.
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "Visit the all new beach food court this summer, and enjoy serving the customers at your very own food court\nhttps://play.google.com/store/apps/details?id=com.example.sampleapp");    

        FB.API("me/photos", HttpMethod.POST, Callback, wwwForm);
    }

    void Callback(FBResult result)
    {
        // The wait dialog is closed and logout is called before the result is checked, so both
        // happen on error as well as on success.
        AdsHandler.Instance.obj.Call("hideWaitDialog");
        CallFBLogout();
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (!ApiQuery.Contains("/picture"))
        {
            Debug.Log("Success Response:\n" + result.Text);
            AdsHandler.Instance.obj.Call("showToast", "Photo posted successfully !");
        }
        else
        {
            Debug.Log("Success Response:\n");
        }
    }

    void CallFBLogout()
    {
        FB.Logout();
    }

    public void disableButtons()
    {
        BtnHome.SetActive(false);
        BtnFacebook.SetActive(false);
        BtnReplay.SetActive(false);
    }

    public void enableButtons()
    {
        Debug.Log("btn visible");
        BtnHome.SetActive(true);
        BtnFacebook.SetActive(true);
        BtnReplay.SetActive(true);
    }

    public void CaptureScreen()
    {
        Debug.Log("hello");
        // The buttons are hidden before the capture call. CaptureScreenshot takes the image at the
        // end of the frame, so the buttons are left out of the file, and they stay hidden until
        // screenShotCapture enables them.
        disableButtons();
        AdsHandler.Instance.loadAndroidNative();
        AdsHandler.Instance.obj.Call("showProgressDialog");
        string path = "screenshot.png";
        // A relative file name, so on mobile platforms the file lands in
        // Application.persistentDataPath, the folder logged next and passed to savePhoto.
        Application.CaptureScreenshot(path);
        Debug.Log("Application Data-->" + Application.persistentDataPath);
    }

    public void screenShotCapture()
    {
        Debug.Log("call back  of capture screenshot");
        AdsHandler.Instance.loadAndroidNative();
        // For this one store value only a toast is shown; every other store also gets savePhoto
        // with the folder. The buttons are enabled on both paths.
        if (GSSdk.Instance.androidStore == AndroidStore.Amazon)
        {
            AdsHandler.Instance.obj.Call("showToast", "Screenshot captured successfully !");

        }
        else
        {
            AdsHandler.Instance.obj.Call("savePhoto", Application.persistentDataPath);
            AdsHandler.Instance.loadAndroidNative();
            AdsHandler.Instance.obj.Call("showToast", "Wallpaper personalized successfully !");
        }
        enableButtons();

    }

	public void AddMask (float x, float y){
		// Only points strictly inside the box x -1.549063 to 1.986897 and y -2.551768 to 3.704161
		// leave a mask. For example, (0, 0) clones DepthMask at that point, and (2.0, 0) does
		// nothing.
		if (x > -1.549063f && x < 1.986897f) {
			if (y < 3.704161f && y > -2.551768f) {
				Debug.Log ("eating");
				Instantiate (GameObject.Find ("DepthMask"), new Vector3 (x, y, 0f), Quaternion.identity);
				// EatSound starts only when it is idle, so rapid calls do not restart it.
				if (!GameObject.Find ("EatSound").audio.isPlaying){
					GameObject.Find ("EatSound").audio.Play ();
				}
			}
		}
	}



    private void eventHandler(int i)
    {
        // Only build index 1 destroys bgSound before loading; every other index keeps it.
        if (i == 1)
        {
            Destroy(GameObject.Find("bgSound"));
        }
        Application.LoadLevel(i);
    }

}
