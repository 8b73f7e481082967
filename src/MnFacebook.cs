/*
 * Wraps the SPFacebook plugin for login, logout and loading the user's profile. Each request
 * subscribes a one-shot handler, and the handler unsubscribes itself before doing anything else. A
 * successful login chains a user data request, and that in turn chains a profile picture request.
 * The results are written into MnPlayer and saved, and the main menu is refreshed when it exists.
 * The FacebookLogin PlayerPrefs flag records whether MnMainMenu should log in again automatically
 * at startup.
 */
using UnityEngine;

//##################################################
public class MnFacebook : Singleton<MnFacebook>
{
	//================================================== 
	// SET IN INSPECTOR 
	//================================================== 
	
	//================================================== 
	// PUBLIC VARIABLES 
	//================================================== 
	
	//================================================== 
	// PRIVATE VARIABLES 
	//================================================== 
	//================================================== 
	// UNITY FUNCTIONS 
	//================================================== 
	private void Start()
	{
		SA_Singleton<SPFacebook>.instance.Init();
	}
	//================================================== 
	// FACEBOOK
	//================================================== 
	public void Login()
	{
        // The handler is added just before each login and removed inside OnAuth, so repeated
        // logins don't stack handlers.
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction += OnAuth;
		SA_Singleton<SPFacebook>.instance.Login();
	}
	//--------------------------------------------------
	public void Logout()
	{
		SA_Singleton<SPFacebook>.instance.Logout();
		PlayerPrefs.SetInt("FacebookLogin", 0);
	}
	//--------------------------------------------------
    private void OnAuth(FBResult result) 
	{
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction -= OnAuth;

		if( SA_Singleton<SPFacebook>.instance.IsLoggedIn)	
		{
			SA_StatusBar.text = "user Login -> true";
			LoadUserData();
			PlayerPrefs.SetInt("FacebookLogin", 1);
		}
		else
		{
			Debug.Log("Failed to log in");
		}
	    //---------------
	    Singleton<MnPlayer>.ins.profile.fbLog = SA_Singleton<SPFacebook>.instance.IsLoggedIn;
	}
	//--------------------------------------------------
	public void LoadUserData()
	{
	    SA_Singleton<SPFacebook>.instance.OnUserDataRequestCompleteAction += OnUserDataLoaded;
	    SA_Singleton<SPFacebook>.instance.LoadUserData();
	}
	
    private void OnUserDataLoaded(FBResult result) 
	{
        SA_Singleton<SPFacebook>.instance.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		// A null Error means the request succeeded. Any error leaves the saved name and picture
		// unchanged.
		if(result.Error == null) 
		{
			SA_StatusBar.text = "User data loaded";
			
			Singleton<MnPlayer>.ins.playerSave.pName 		=  SA_Singleton<SPFacebook>.instance.userInfo.name;
			
			//Load profile pic. if exist
	        SA_Singleton<SPFacebook>.instance.userInfo.OnProfileImageLoaded += ProfileImageLoaded;
	        SA_Singleton<SPFacebook>.instance.userInfo.LoadProfileImage(FacebookProfileImageSize.normal);
			// The menu singleton may not exist in the current scene, so saving and the menu
			// refresh happen only when it is present.
			if(Singleton<MnMainMenu>.ins)
			{
				Singleton<MnPlayer>.ins.Save();
				Singleton<MnMainMenu>.ins.UpdateAll();
			}
		} 
		else 
		{
			SA_StatusBar.text = "Opps, user data load failed, something was wrong";
			Debug.Log("Opps, user data load failed, something was wrong");
		}
	}
	
    private void ProfileImageLoaded(FacebookUserInfo userInfo) 
	{
        SA_Singleton<SPFacebook>.instance.userInfo.OnProfileImageLoaded -= ProfileImageLoaded;
		Singleton<MnPlayer>.ins.profile.SetProfilePicture(userInfo.GetProfileImage(FacebookProfileImageSize.normal));
		if(Singleton<MnMainMenu>.ins)
		{
			Singleton<MnPlayer>.ins.Save();
			Singleton<MnMainMenu>.ins.UpdateAll();
		}
	}
}
