// Stand-in for 2D Toolkit: UI items that fire their events when the host clicks them, text meshes that keep and show their text, sprites that keep plain state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	bool pressed, over;

	public event Action OnDown, OnUp, OnClick, OnRelease, OnHoverOver, OnHoverOut;
	public event Action<tk2dUIItem> OnClickUIItem, OnReleaseUIItem;

	bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

	// Host: a press and release on the item.
	public void SimulateClick()
	{
		if (!Live) return;
		SimulateDown();
		SimulateUp();
	}

	// Host: the pointer goes down on the item and stays there.
	public void SimulateDown()
	{
		if (!Live) return;
		pressed = true;
		if (OnDown != null) OnDown();
	}

	// Host: the pointer that went down on the item is let go over it.
	public void SimulateUp()
	{
		if (!pressed) return;
		pressed = false;
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	string textValue = "";
	public Color color = Color.white;

	public string text
	{
		get { return textValue; }
		set
		{
			if (value == null) value = "";
			if (value == textValue) return;
			textValue = value;
			if (gameObject != null && !gameObject.isPrefab) Engine.Print("text " + Engine.PathOf(gameObject) + ": " + value);
		}
	}

	public void Commit() {}
}

public class tk2dSpriteCollectionData : MonoBehaviour {}

public class tk2dBaseSprite : MonoBehaviour
{
	// Sprite names get ids as they are first asked for: the art's collections are missing.
	static readonly List<string> names = new List<string>();
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string spriteName = "";

	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0) { names.Add(name); id = names.Count - 1; }
		return id;
	}

	public void SetSprite(string name) { SetSprite(GetSpriteIdByName(name)); }

	public void SetSprite(int id)
	{
		spriteName = id >= 0 && id < names.Count ? names[id] : "";
	}

	public void MakePixelPerfect() {}
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dCamera : MonoBehaviour {}

public class tk2dUILayoutItem {}

public class tk2dUILayout : MonoBehaviour
{
	Vector3 min, max;
	public Vector3 GetMinBounds() { return min; }
	public Vector3 GetMaxBounds() { return max; }
	public void SetBounds(Vector3 minBounds, Vector3 maxBounds) { min = minBounds; max = maxBounds; }
	public void Refresh() {}
}

public class tk2dUILayoutContainerSizer : tk2dUILayout
{
	public List<tk2dUILayout> layouts = new List<tk2dUILayout>();
	public void AddLayout(tk2dUILayout layout, tk2dUILayoutItem item) { layouts.Add(layout); }
}
