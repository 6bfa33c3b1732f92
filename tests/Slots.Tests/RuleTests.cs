/*
 * Tests rules directly on the components and helpers that the example's scenes leave unexercised.
 */
using System.Collections.Generic;
using Engine;
using UnityEngine;
using Xunit;

/// <summary>
/// The branches that the example's scenes don't reach.
/// </summary>
public class RuleTests {
	[Fact]
	public void CellWithoutCheckboxIsUncheckedAndRequestWithoutSenderKeepsTheText() {
		// No checkbox was ever assigned to this cell.
		Assert.False(new GameObject().AddComponent<FBFriendCell>().IsChecked());
		var cell = new GameObject().AddComponent<FBGiftCell>();
		cell.Name = new GameObject().AddComponent<tk2dTextMesh>();
		cell.Name.text = "Gift";
		// A request with no sender and null callbacks must leave the text exactly as set.
		cell.Populate(new FBRequest(), null, null, null);
		Assert.Equal("Gift", cell.Name.text);
	}

	[Fact]
	public void OOCv2ConfigHoldsTheSameListAsOOCv2Packages() {
		// Assert.Same requires the very same list instance, not just equal contents.
		Assert.Same(PlatformConstants.OOCv2Packages, PlatformConstants.GetConfig<OOCv2Config>().OOCv2PurchasePackage);
	}

	[Fact]
	public void AudioManagerPlaysNothingForAnEmptySetOrNoClip() {
		SlotsAudioManager.Instance.PlayFromSet(new List<AudioClip>());
		// A null clip returns 0, and no source is left playing afterwards.
		Assert.Equal(0, SlotsAudioManager.Instance.Play(null, 1, 0, 5));
		Assert.DoesNotContain(SlotsAudioManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying);
	}
}
