/*
 * A friend-list cell that shows a user's name and downloaded profile picture and reports whether
 * its checkbox is ticked. Populate starts the download and stores the user.
 */
using System;
using System.Collections;

using UnityEngine;

using Engine;

public class FBFriendCell : MonoBehaviour
{
	public tk2dSprite Image;
	public tk2dTextMesh Name;
	public tk2dUIToggleButton Checkbox;

	public FBUser User { get; set; }

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// False when no checkbox is wired.
	/// </summary>
	public bool IsChecked ()
	{
		if (Checkbox == null) {
			return false;
		}
		return Checkbox.IsOn;
	}

	public void Populate (FBUser user)
	{
		if (Name != null
			&& !String.IsNullOrEmpty (user.Name)) {
			Name.text = user.Name;
		}

		// User is assigned before the picture arrives. A null texture logs an error and leaves the
		// image unchanged.
		StartCoroutine (LoadProfilePic(user.ImageUrl,
		(Texture2D t) => {
			if (t == null) {
				Debug.LogError("Bad texture from profile pic");
				return;
			}

			var ren = Image.gameObject.GetComponent<Renderer>();
			ren.material.mainTexture = t;

			var meshFilter = Image.gameObject.GetComponent<MeshFilter>();
			// Resets the four UVs to the full 0–1 range so the whole photo shows. This writes the
			// shared mesh, so every object using that mesh changes too.
			var uvs = meshFilter.sharedMesh.uv;
			uvs[0] = new Vector2(0f, 0f); 
			uvs[1] = new Vector2(1f, 0f);
			uvs[2] = new Vector2(0f, 1f);
			uvs[3] = new Vector2(1f, 1f);
			meshFilter.sharedMesh.uv = uvs;
		}));

		User = user;
	}

	IEnumerator LoadProfilePic( string url, Action<Texture2D> callback) {
		using (WWW www = new WWW( url )) {
			yield return www;
			if (callback != null ) {
				callback( www.texture );
			}
		}
	}
}
