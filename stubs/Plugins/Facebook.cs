// Stand-in for the Facebook sign-in plug-in: login always succeeds, user data comes from env FACEBOOK_USER.
using System;
using UnityEngine;

public enum FacebookProfileImageSize { normal }

public class FBResult
{
	public string Error;
}

public class FacebookUserInfo
{
	public string name;
	public event Action<FacebookUserInfo> OnProfileImageLoaded;
	Texture2D image;

	/// <summary>
	/// Fires OnProfileImageLoaded at once and GetProfileImage gives a blank 100x100 texture, with
	/// the size ignored, whereas the plug-in first downloads the player's picture.
	/// </summary>
	public void LoadProfileImage(FacebookProfileImageSize size)
	{
		if (OnProfileImageLoaded != null) OnProfileImageLoaded(this);
	}

	public Texture2D GetProfileImage(FacebookProfileImageSize size)
	{
		if (!image) image = new Texture2D(100, 100);
		return image;
	}
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public event Action<FBResult> OnAuthCompleteAction;
	public event Action<FBResult> OnUserDataRequestCompleteAction;

	public bool IsLoggedIn { get; private set; }
	public FacebookUserInfo userInfo { get; private set; }

	public void Init() { }

	public void Login()
	{
		IsLoggedIn = true;
		if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FBResult());
	}

	public void Logout() { IsLoggedIn = false; }

	public void LoadUserData()
	{
		userInfo = new FacebookUserInfo { name = Environment.GetEnvironmentVariable("FACEBOOK_USER") ?? "Facebook Player" };
		if (OnUserDataRequestCompleteAction != null) OnUserDataRequestCompleteAction(new FBResult());
	}
}
