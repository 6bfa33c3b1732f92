// Stand-in for 2D Toolkit (tk2d), a sprite, text and UI renderer, plain: its components keep what the scripts
// set and draw nothing. tk2dUIItem.Click is the host's input (the example, the tests) pressing the item.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color { get; set; } = Color.white;

	/// <summary>
	/// The name of the sprite that SetSprite showed last.
	/// </summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) {
		spriteName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text { get; set; } = "";
	public Vector3 scale { get; set; } = new Vector3(1, 1, 1);
}

public class tk2dUIToggleButton : MonoBehaviour {
	public bool IsOn { get; set; }
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;

	public void Click() {
		OnClick?.Invoke();
	}
}
