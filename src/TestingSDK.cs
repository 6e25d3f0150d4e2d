using UnityEngine;
using System.Runtime.InteropServices;

public class TestingSDK  {

	[DllImport ("__Internal")]
	private static extern void savePhoto();

	[DllImport ("__Internal")]
	private static extern void showAlertLeadbolt();

	[DllImport ("__Internal")]
	private static extern void showInterstitialLeadbolt();

	[DllImport ("__Internal")]
	private static extern void showDialog( string data );

	[DllImport ("__Internal")]
	private static extern void HUDLeyer();

	[DllImport ("__Internal")]
	private static extern void dismissHUD();

	[DllImport ("__Internal")]
	private static extern bool IsInternetConnected();

	public static void showProgressDialog(){
		#if UNITY_IPHONE
			if (Application.platform != RuntimePlatform.OSXEditor) {
			HUDLeyer();
				
			}
			#endif
	}


	public static void hideProgressDialog(){
		#if UNITY_IPHONE
		if (Application.platform != RuntimePlatform.OSXEditor) {
			dismissHUD();
		}
		#endif
	}

	public static bool NetworkConnected(){
		#if UNITY_IPHONE
		if (Application.platform != RuntimePlatform.OSXEditor) {
			return IsInternetConnected();
		}
		#endif
			return false;
	}


	public static void showLeadBoltInter()
	{
		#if UNITY_IPHONE
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			showInterstitialLeadbolt();
		}
		#endif
	}


	public static void showMessageDialog(string message){
		#if UNITY_IPHONE
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			showDialog(message);
		}
		#endif
	}

	public static void savePhotoToGallery()
	{
		#if UNITY_IPHONE
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			savePhoto();
		}
		#endif
	}

	public static void showAlert(){
		#if UNITY_IPHONE
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			showAlertLeadbolt();
		}
		#endif
	}
}
