/*
 * Holds the player's picture as a texture plus a centered sprite covering all of it.
 */
using System;
using UnityEngine;

[Serializable]
public class Profile
{
	public Texture2D pPic;
	public Sprite pPicS;
	public bool fbLog;

	public void SetProfilePicture(Texture2D texture)
	{
		pPic = texture;
		pPicS = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
