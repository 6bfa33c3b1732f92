// The host's part: makes the scene objects that a Unity scene would hold for one job, runs frames through the
// Unity stand-in's player loop and prints what happens, with the clock's time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Engine;
using UnityEngine;

static class Program {

	/// <summary>
	/// Frame count when Main begins; Now subtracts it, so printed times count from the job's start
	/// whatever the clock already read.
	/// </summary>
	static int started;

	/// <summary>
	/// Returns 0 once a job has run and 2 after printing the usage; the when guards send a command
	/// with too few arguments to the usage.
	/// </summary>
	static int Main(string[] args) {
		// Invariant culture makes float.Parse read "2.5" and printed numbers use a dot on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		started = Time.frameCount;
		switch (args.FirstOrDefault()) {
			case "bigwin" when args.Length >= 3:
				// An omitted CANCEL_AT becomes -1, which BigWinJob reads as no cancel.
				BigWinJob(Enum.Parse<BigWinType>(args[1]), float.Parse(args[2]), args.Length > 3 ? float.Parse(args[3]) : -1);
				return 0;
			case "friend" when args.Length >= 3:
				FriendJob(args[1], args[2], args.Length > 3 && args[3] == "on");
				return 0;
			case "gift" when args.Length >= 4:
				// A first name of "-" becomes null, so no friend is passed and the request comes
				// from a user named Someone.
				GiftJob(args[1] == "-" ? null : args[1], args[2], args[3]);
				return 0;
			case "map" when args.Length >= 3:
				// Every argument after the user level is one dot's level: "map 5 3 7" makes dots
				// for levels 3 and 7.
				MapJob(int.Parse(args[1]), args.Skip(2).Select(int.Parse).ToArray());
				return 0;
			case "settings":
				SettingsJob(args.Length > 1 ? args[1] : null);
				return 0;
		}
		Console.Error.WriteLine("usage: bigwin TYPE SECONDS [CANCEL_AT] | friend NAME PICTURE_URL [on]"
			+ " | gift FIRST_NAME|- PICTURE_URL accept|delete|destroy | map USER_LEVEL DOT_LEVEL... | settings [CONFIG_TYPE]");
		return 2;
	}

	/// <summary>
	/// The seconds since the job began.
	/// </summary>
	static float Now => (float)(Time.frameCount - started) / Time.captureFramerate;

	static void Say(string what) {
		Console.WriteLine($"[{Now,6:F3}s] {what}");
	}

	/// <summary>
	/// The component takes the game object's name, and a MonoBehaviour is registered with the
	/// player loop, getting Start on the next frame run.
	/// </summary>
	static T Make<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// A tk2d sprite with its renderer and a four-vertex quad mesh whose UVs show a quarter of an
	/// atlas.
	/// </summary>
	static tk2dSprite Sprite(string name) {
		var sprite = Make<tk2dSprite>(name);
		sprite.gameObject.AddComponent<Renderer>();
		// These UVs cover the quarter from (.5,.5) to (1,1); ShowPicture prints them, so any
		// change the cell makes shows.
		sprite.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh {
			uv = new[] { new Vector2(.5f, .5f), new Vector2(1, .5f), new Vector2(.5f, 1), new Vector2(1, 1) }
		};
		return sprite;
	}

	/// <summary>
	/// Runs one 1/60 s frame per pass and prints only changes, stopping one second after the given
	/// seconds: for 3 seconds, once Now reaches 4, at frame 240.
	/// </summary>
	static void BigWinJob(BigWinType type, float seconds, float cancelAt) {
		var bigWin = Make<BigWin>("BigWin");
		var banners = new[] { bigWin.Big = Sprite("Big"), bigWin.Mega = Sprite("Mega"), bigWin.Epic = Sprite("Epic"), bigWin.FiveOfAKind = Sprite("FiveOfAKind") };
		foreach (var banner in banners) {
			banner.gameObject.SetActive(false);
		}
		bigWin.WinningText = Make<tk2dTextMesh>("WinningText");
		bigWin.WinningText.gameObject.AddComponent<Renderer>();
		bigWin.WinningText.scale = new Vector3(20, 20, 20);
		// Each clip is 44100 samples at 44100 Hz, so its length is 1 second.
		bigWin.BigAudio.Add(AudioClip.Create("big_sound", 44100, 1, 44100, false));
		bigWin.MegaAudio.Add(AudioClip.Create("mega_sound", 44100, 1, 44100, false));
		bigWin.EpicAudio.Add(AudioClip.Create("epic_sound", 44100, 1, 44100, false));
		bigWin.FiveOfAKindAudio.Add(AudioClip.Create("five_of_a_kind_sound", 44100, 1, 44100, false));
		bigWin.OnMusicPlayed += length => Say($"the music plays for {length:F2}s");
		bigWin.OnShakeScreen += () => Say("the screen shakes");

		Say($"FireBigWin({seconds}, {type})");
		bigWin.FireBigWin(seconds, type, () => {
			Say("hit");
			bigWin.RaiseShake();
		});
		float flash = 0;
		var landed = new HashSet<tk2dSprite>();
		var shown = new HashSet<tk2dSprite>();
		var playing = new HashSet<AudioSource>();
		while (true) {
			// Setting cancelAt to -1 makes the cancel happen once only.
			if (cancelAt >= 0 && Now >= cancelAt) {
				Say("CancelBigWin()");
				bigWin.CancelBigWin();
				cancelAt = -1;
			}
			foreach (var banner in banners) {
				string state = $"{banner.name} y={banner.transform.localPosition.y:F0} alpha={banner.color.a:F2}";
				// True only on a change: Add succeeds when a banner first turns active, Remove
				// when a shown banner turns inactive; clearing landed lets a banner shown again
				// land again.
				if (banner.gameObject.activeSelf ? shown.Add(banner) : shown.Remove(banner)) {
					landed.Remove(banner);
					Say(state + (banner.gameObject.activeSelf ? " shows" : " hides"));
				} else if (banner.gameObject.activeSelf && banner.transform.localPosition.y == 330 && landed.Add(banner)) {
					Say(state + " lands");
				}
			}
			// Instance is made on first use; sources are reused, so one source may report several
			// clips in turn.
			foreach (var source in SlotsAudioManager.Instance.GetComponents<AudioSource>()) {
				// The same change test as for banners; a clip that does not loop stops by itself
				// once its length has passed.
				if (source.isPlaying ? playing.Add(source) : playing.Remove(source)) {
					Say($"{source.clip.name} " + (source.isPlaying ? (source.loop ? "plays, looping" : "plays") : "stops"));
				}
			}
			// Prints once each time the flash value rises across .45 between two frames.
			if (bigWin.WinningTextFlash >= .45f && flash < .45f) {
				Say($"flash: _Amount {bigWin.WinningText.GetComponent<Renderer>().material.GetFloat("_Amount"):F2} in the text's material");
			}
			flash = bigWin.WinningTextFlash;
			if (Now >= seconds + 1) {
				break;
			}
			PlayerLoop.Advance(1 / 60f);
		}
	}

	static void ShowPicture(tk2dSprite image) {
		bool landed = image.GetComponent<Renderer>().material.mainTexture != null;
		Say($"picture {(landed ? "landed" : "not landed")}, UVs {string.Join(" ", image.GetComponent<MeshFilter>().sharedMesh.uv)}");
	}

	static void FriendJob(string name, string pictureUrl, bool on) {
		var cell = Make<FBFriendCell>("FBFriendCell");
		cell.Image = Sprite("Image");
		cell.Name = Make<tk2dTextMesh>("Name");
		cell.Name.text = "Friend";
		cell.Checkbox = Make<tk2dUIToggleButton>("Checkbox");
		cell.Checkbox.IsOn = on;
		cell.Populate(new FBUser { Name = name, ImageUrl = pictureUrl });
		Say($"Populate: User is \"{cell.User.Name}\"");
		// Six frames, enough for Start to run and for coroutines waiting one frame, or on a WWW,
		// to resume.
		PlayerLoop.Advance(.1f);
		Say($"text \"{cell.Name.text}\", IsChecked {cell.IsChecked()}");
		ShowPicture(cell.Image);
	}

	static void GiftJob(string firstName, string pictureUrl, string press) {
		var cell = Make<FBGiftCell>("FBGiftCell");
		cell.Image = Sprite("Image");
		cell.Name = Make<tk2dTextMesh>("Name");
		cell.AcceptButton = Make<tk2dUIItem>("AcceptButton");
		cell.DeleteButton = Make<tk2dUIItem>("DeleteButton");
		var friend = firstName == null ? null : new FBUser { Name = firstName, FirstName = firstName, ImageUrl = pictureUrl };
		bool called = false;
		cell.Populate(new FBRequest { From = friend ?? new FBUser { Name = "Someone" } }, friend,
			c => {
				called = true;
				Say($"onAccept called with the cell of {c.Request.From.Name}'s gift");
			},
			c => {
				called = true;
				Say($"onDelete called with the cell of {c.Request.From.Name}'s gift");
			});
		PlayerLoop.Advance(.1f);
		Say($"text \"{cell.Name.text}\"");
		ShowPicture(cell.Image);
		if (press == "destroy") {
			Say("Destroy the cell");
			// Destroy acts at once, removing the cell's components and sending OnDestroy before
			// the button is pressed below.
			UnityEngine.Object.Destroy(cell.gameObject);
		}
		Say(press == "delete" ? "press Delete" : "press Accept");
		(press == "delete" ? cell.DeleteButton : cell.AcceptButton).Click();
		if (!called) {
			Say("no callback was called");
		}
	}

	static void MapJob(int userLevel, int[] dotLevels) {
		UserManager.Instance.User = new User { Level = new Level { LevelNum = userLevel } };
		Say($"signed in a player of level {userLevel}");
		var dots = dotLevels.Select(level => {
			var sprite = Sprite($"dot {level}");
			sprite.gameObject.AddComponent<MapDot>().Level = level;
			return sprite;
		}).ToArray();
		var names = dots.Select(dot => dot.spriteName).ToArray();
		// Runs while Now is under half a second per highest dot level plus one: levels 3 and 7
		// give 4.5 s, 270 frames; the usage guard ensures Max has a level.
		while (Now < dotLevels.Max() * .5f + 1) {
			PlayerLoop.Advance(1 / 60f);
			for (int i = 0; i < dots.Length; i++) {
				if (dots[i].spriteName != names[i]) {
					names[i] = dots[i].spriteName;
					Say($"{dots[i].name}: sprite {names[i]}");
				}
			}
		}
		foreach (var dot in dots.Where(dot => dot.spriteName == null)) {
			Say($"{dot.name}: sprite unchanged");
		}
	}

	/// <summary>
	/// Strings are IConvertible and so print whole before the IEnumerable test, which would list
	/// their characters; other values print as bracketed lists or, recursively, as public
	/// properties, e.g. "{ AppToken = x }".
	/// </summary>
	static string Describe(object value) {
		if (value == null || value is IConvertible) {
			return value?.ToString() ?? "null";
		}
		if (value is IEnumerable items) {
			return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
		}
		return "{ " + string.Join(", ", value.GetType().GetProperties().Select(p => p.Name + " = " + Describe(p.GetValue(value)))) + " }";
	}

	static void SettingsJob(string configType) {
		var ids = PlatformConstants.GetPackageNames();
		for (int i = 0; i < ids.Length; i++) {
			Console.WriteLine($"{i + 1,2}. {ids[i]}");
		}
		if (configType == null) {
			return;
		}
		// Looks first for the name in the Engine namespace of PlatformConstants' assembly, then in
		// System: "VIPConfig" finds Engine.VIPConfig and "String" finds System.String; an unknown
		// name prints none.
		var type = typeof(PlatformConstants).Assembly.GetType("Engine." + configType) ?? Type.GetType("System." + configType);
		// GetConfig is generic, so it is closed over the found type and invoked as a static method
		// with no arguments.
		var config = type == null ? null : typeof(PlatformConstants).GetMethod("GetConfig").MakeGenericMethod(type).Invoke(null, null);
		Console.WriteLine($"GetConfig<{configType}>(): " + (config == null ? "none" : Describe(config)));
	}
}
