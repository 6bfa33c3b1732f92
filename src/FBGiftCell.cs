/*
 * A cell for one received gift request. Populate stores the request and the two callbacks, writes
 * the sender line and loads the friend's picture. The buttons subscribed in Start pass the cell
 * itself to those callbacks. Dispose, which OnDestroy also runs, unsubscribes the buttons and
 * drops the references.
 */
using System;
using System.Collections;
using UnityEngine;
using Engine;

/// <summary>
/// Displays a gift ready to be requested by the FB user
/// </summary>
public class FBGiftCell : MonoBehaviour
{
	public FBRequest Request { get; private set; }
	public tk2dSprite Image;
	public tk2dTextMesh Name;
	public tk2dUIItem AcceptButton;
	public tk2dUIItem DeleteButton;
	
	/// <summary>
	/// Null until Populate runs and cleared again by Dispose, so clicks before or after do nothing.
	/// </summary>
	Action<FBGiftCell> OnAccept;
	Action<FBGiftCell> OnDelete;

	// Use this for initialization
	void Start ()
	{
		if (AcceptButton != null) {
			AcceptButton.OnClick += AcceptButton_OnClick;
		}
		if( DeleteButton != null ) {
			DeleteButton.OnClick += DeleteButton_OnClick;
		}
	}

	/// <summary>
	/// Populate the cell with data
	/// </summary>
	/// <param name="request">Request.</param>
	/// <param name="friend">Friend.</param>
	public void Populate( FBRequest request, FBUser friend, Action<FBGiftCell> onAccept, Action<FBGiftCell> onDelete)
	{
		Request = request;
		OnAccept = onAccept;
		OnDelete = onDelete;

		// Falls back to "A friend" when no user is known. The text is set only when the request
		// has a sender.
		string name = friend == null ? "A friend" : friend.FirstName;
		if (Name != null
		    && request.From != null) {
			Name.text = name + " sent you a gift.";
		}

		// Without a friend no picture is loaded, and the image keeps whatever it showed.
		if (friend != null) {
			StartCoroutine (LoadProfilePic(friend.ImageUrl,
			                               (Texture2D t) => {
				if (t == null) {
					Debug.LogError("Bad texture from profile pic");
					return;
				}
				
				var ren = Image.gameObject.GetComponent<Renderer>();
				ren.material.mainTexture = t;
				
				var meshFilter = Image.gameObject.GetComponent<MeshFilter>();
				var uvs = meshFilter.sharedMesh.uv;
				uvs[0] = new Vector2(0f, 0f); 
				uvs[1] = new Vector2(1f, 0f);
				uvs[2] = new Vector2(0f, 1f);
				uvs[3] = new Vector2(1f, 1f);
				meshFilter.sharedMesh.uv = uvs;
			}));
		}
	}

	public void Dispose()
	{
		OnAccept = null;
		OnDelete = null;
		Request = null;

		if (AcceptButton != null) {
			AcceptButton.OnClick -= AcceptButton_OnClick;
		}

		if (DeleteButton != null) {
			DeleteButton.OnClick -= DeleteButton_OnClick;
		}
	}

	void OnDestroy()
	{
		Dispose ();
	}

	void DeleteButton_OnClick ()
	{
		if (OnDelete != null) {
			OnDelete (this);
		}
	}

	void AcceptButton_OnClick ()
	{
		if (OnAccept != null) {
			OnAccept (this);
		}
	}

	/// <summary>
	/// The WWW is disposed only after the callback has used its texture.
	/// </summary>
	IEnumerator LoadProfilePic( string url, Action<Texture2D> callback) {
		using (WWW www = new WWW( url )) {
			yield return www;
			if (callback != null ) {
				callback( www.texture );
			}
		}
	}
}
