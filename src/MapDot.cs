/*
 * Lights a lobby map pin after a delay proportional to its level, if the user has reached that
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;

public class MapDot : MonoBehaviour {

	public int Level;

	// Use this for initialization
	void Start () {
		StartCoroutine( AnimateDelay() );
	}

	IEnumerator AnimateDelay() {
		// Above user level 5 the step shrinks to 5/LevelNum, so the user's own pin always lights
		// at 5s. At level 20, pin 10 lights at 2.5s.
		float timescale = .5f;
		if (UserManager.Instance.User.Level.LevelNum > 5) {
			timescale = 5f / UserManager.Instance.User.Level.LevelNum;
		}
		yield return new WaitForSeconds(Level * timescale);
		if (UserManager.Instance.User.Level.LevelNum >= Level) {
			GetComponent<tk2dSprite>().SetSprite("lobby_pin_light");
		}
		yield return null;
	}
}
