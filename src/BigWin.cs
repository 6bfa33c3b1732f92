/*
 * Plays the escalating banner for a large slot win. FireBigWin stores the tier, duration and hit
 * callback, then starts the BigWinAnimation coroutine. That coroutine drops the five-of-a-kind
 * sprite alone, or drops Big, then Mega, then Epic up to the stored tier, and plays sounds through
 * SlotsAudioManager. Each drop runs a HOTween sequence that pops and flashes WinningText, and
 * ClearSprite retires the earlier banner. WinType is shared with ClearSprites, which removes the
 * final banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;

public class BigWin : MonoBehaviour {

	public event Action OnShakeScreen;
	public event Action<float> OnMusicPlayed;

	public tk2dSprite Big;
	public tk2dSprite Epic;
	public tk2dSprite Mega;
	public tk2dSprite FiveOfAKind;

	public tk2dTextMesh WinningText;

	public List<AudioClip> BigAudio = new List<AudioClip>();
	public List<AudioClip> MegaAudio = new List<AudioClip>();
	public List<AudioClip> EpicAudio = new List<AudioClip>();
	public List<AudioClip> FiveOfAKindAudio = new List<AudioClip>();

	public BigWinType WinType = BigWinType.Null;

	private float winningTextFlash = 0;
	/// <summary>
	/// Setting this writes the "_Amount" shader float on WinningText's own material instance, which
	/// lets HOTween animate the flash by tweening this property by name.
	/// </summary>
	public float WinningTextFlash {
		get {
			return winningTextFlash;
		}
		set {
			winningTextFlash = value;
			WinningText.GetComponent<Renderer>().material.SetFloat("_Amount", value);
		}
	}

	public float AnimTime = 0f;

	public GameObject BigWinExplosion;

	/// <summary>
	/// Set by FireBigWin and handed to every drop, so an Epic win runs it three times, as Big, Mega
	/// and Epic each land.
	/// </summary>
	Action ActionOnHit;

	public event Action OnAnimationHit;

	/// <summary>
	/// The sprite fades in while falling from y 450 to 330 over 0.25s. At 0.25s, as it lands, the
	/// callback fires, the text pops to scale 25 and the flash rises to 0.5. Both return, to scale
	/// 20 and flash 0, by 0.625s.
	/// </summary>
	public void DropSpriteAndFlashNumbers(tk2dSprite toDrop, Action actionOnHit) {
		toDrop.gameObject.SetActive(true);
		toDrop.color = new Color(1, 1, 1, 0);
		toDrop.transform.localScale = new Vector3(1, 1, 1);
		toDrop.transform.localPosition = new Vector3(0, 450, 0);
		Sequence seq = new Sequence();
		seq.Insert( .25f, HOTween.To( WinningText, .125f, new TweenParms().Prop( "scale", new Vector3(25, 25, 25)).Ease(EaseType.EaseOutQuad)) );
		seq.Insert( .375f, HOTween.To( WinningText, .25f, new TweenParms().Prop( "scale", new Vector3(20, 20, 20)).Ease(EaseType.EaseInQuad)) );
		seq.Insert( 0f, HOTween.To( toDrop.transform, .25f, new TweenParms().Prop( "localPosition", new Vector3(0,330,0)).Ease(EaseType.Linear)) );
		seq.Insert( 0f, HOTween.To( toDrop, .25f, new TweenParms().Prop( "color", Color.white).Ease(EaseType.Linear)) );
		seq.Insert( .25f, HOTween.To( this, .125f, new TweenParms().Prop( "WinningTextFlash", .5f).Ease(EaseType.EaseOutQuad)) );
		seq.Insert( .375f, HOTween.To( this, .25f, new TweenParms().Prop( "WinningTextFlash", 0).Ease(EaseType.EaseInQuad)) );
		if (actionOnHit != null) {
			seq.InsertCallback(.25f, () => { actionOnHit(); });
		}
		seq.Play();
	}

	/// <summary>
	/// Three separate 0.5s tweens fade the sprite, shrink it to a tenth and slide it to (120, 50).
	/// The object is deactivated only when the fade completes.
	/// </summary>
	public void ClearSprite(tk2dSprite toClear) {
		HOTween.To( toClear, .5f, new TweenParms().Prop( "color", new Color(1,1,1,0) ).OnComplete(()=> {
			toClear.gameObject.SetActive(false);
		}));
		HOTween.To( toClear.transform, .5f, new TweenParms().Prop("localScale", new Vector3(.1f, .1f, .1f)));
		HOTween.To( toClear.transform, .5f, new TweenParms().Prop("localPosition", new Vector3(120, 50, 0)));
	}


	public void FireBigWin(float time, BigWinType type, Action actionOnHit) {
		WinType = type;
		AnimTime = time;
		this.ActionOnHit = actionOnHit;

		// Started by string name so that CancelBigWin's StopCoroutine with the same string can
		// stop it.
		StartCoroutine("BigWinAnimation");
	}

	public IEnumerator BigWinAnimation() {
		float timePassed = 0;
		float travelTime = .25f;

		var allSprites = new List<tk2dSprite>(){ Big, Epic, Mega, FiveOfAKind };
		// Hides any banner left from an earlier run; each drop makes its sprite transparent again
		// before fading it in.
		foreach( var sprite in allSprites ) {
			sprite.color = new Color(1, 1, 1, 1);
			sprite.gameObject.SetActive(false);
		}
		if (WinType == BigWinType.FiveOfAKind) {
			SlotsAudioManager.Instance.PlayFromSet(FiveOfAKindAudio);
			DropSpriteAndFlashNumbers(FiveOfAKind, ActionOnHit);
		} else {
			DropSpriteAndFlashNumbers(Big, ActionOnHit);
			SlotsAudioManager.Instance.PlayFromSet(BigAudio);
			if (WinType == BigWinType.MegaWin || WinType == BigWinType.EpicWin ) {
				AudioClip rollup = Resources.Load("Audio/CreditRoll_MusicLoop") as AudioClip;

				// Only Mega and Epic play the roll-up loop, and the length it returns goes to
				// OnMusicPlayed listeners.
				float length = SlotsAudioManager.Instance.Play(rollup, 1, 0, AnimTime - 1f);
				if (OnMusicPlayed != null) {
					OnMusicPlayed( length );
				}

				// Big stays up for half the time on Mega, or a third on Epic, less 0.5s. With
				// AnimTime 12, Mega waits 5.5s before dropping; Epic waits 3.5s before Mega and
				// 3.5s more before Epic.
				float baseTime = 0;
				if (WinType == BigWinType.MegaWin) {
					baseTime = (AnimTime / 2) - (travelTime * 2);
				} else {
					baseTime = (AnimTime / 3) - (travelTime * 2);
				}
				yield return new WaitForSeconds(baseTime);
				timePassed += baseTime;
				ClearSprite(Big);
				DropSpriteAndFlashNumbers(Mega, ActionOnHit);
				SlotsAudioManager.Instance.PlayFromSet(MegaAudio);
			}

			if (WinType == BigWinType.EpicWin) {
				float baseTime = (AnimTime / 3) - (travelTime * 2);
				yield return new WaitForSeconds(baseTime);
				timePassed += baseTime;
				ClearSprite(Mega);
				DropSpriteAndFlashNumbers(Epic, ActionOnHit);
				SlotsAudioManager.Instance.PlayFromSet(EpicAudio);
			}
		}

		// Keeps one second for the closing flash and clear. With AnimTime 12 this waits 11s for
		// Big, 5.5s for Mega and 4s for Epic.
		yield return new WaitForSeconds(AnimTime - (.5f) - (.5f) - timePassed);

		Sequence seq = new Sequence();
		seq.Insert( 0, HOTween.To( this, .125f, new TweenParms().Prop( "WinningTextFlash", .5f).Ease(EaseType.EaseOutQuad)) );
		seq.Insert( .125f, HOTween.To( this, .25f, new TweenParms().Prop( "WinningTextFlash", 0).Ease(EaseType.EaseInQuad)) );
		seq.Play();

		yield return new WaitForSeconds(.5f);

		ClearSprites();
	}

	/// <summary>
	/// Earlier tiers were already cleared mid-animation, and Null matches no case.
	/// </summary>
	public void ClearSprites() {
		switch(WinType) {
			case BigWinType.FiveOfAKind:
				ClearSprite(FiveOfAKind);
				break;
			case BigWinType.BigWin:
				ClearSprite(Big);
				break;
			case BigWinType.MegaWin:
				ClearSprite(Mega);
				break;
			case BigWinType.EpicWin:
				ClearSprite(Epic);
				break;
		}
	}

	public void RaiseShake() {
		if (OnShakeScreen != null) {
			OnShakeScreen();
		}
	}

	/// <summary>
	/// Leaves every sprite opaque but inactive, as the animation start does.
	/// </summary>
	public void CancelBigWin() {
		StopCoroutine("BigWinAnimation");
		var allSprites = new List<tk2dSprite>(){ Big, Epic, Mega, FiveOfAKind };
		foreach(var sprite in allSprites) {
			sprite.color = new Color(1, 1, 1, 1);
			sprite.gameObject.SetActive(false);
		}
	}
}
