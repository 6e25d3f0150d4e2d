// Stand-in for the 2D Toolkit plug-in. Sprites draw from one blank placeholder collection that
// gives each sprite name an id and back, so SetSprite(name | id) always resolves; a sprite is one
// unit square times its scale. The animator plays a named blank clip that lasts ClipLength seconds,
// then raises AnimationCompleted.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	internal static readonly tk2dSpriteCollectionData placeholder = new tk2dSpriteCollectionData();
	readonly List<string> names = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0)
		{
			names.Add(name);
			id = names.Count - 1;
		}
		return id;
	}

	internal string NameOf(int id) { return id >= 0 && id < names.Count ? names[id] : null; }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	int spriteId = -1;
	public tk2dSpriteCollectionData Collection { get; set; }
	public Color color { get; set; }
	public string spriteName { get { return Collection.NameOf(spriteId); } }
	public int SortingOrder { get { return renderer.sortingOrder; } set { renderer.sortingOrder = value; } }

	public tk2dSprite()
	{
		Collection = tk2dSpriteCollectionData.placeholder;
		color = Color.white;
	}

	public Bounds GetBounds()
	{
		var s = transform.localScale;
		return new Bounds(Vector3.zero, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
	}

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	public bool SetSprite(string name)
	{
		spriteId = Collection.GetSpriteIdByName(name);
		return true;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; }
}

public class tk2dButton : MonoBehaviour { }

public class tk2dSpriteAnimation : MonoBehaviour { }

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public const float ClipLength = 1f;
	double elapsed;
	public tk2dSpriteAnimation Library { get; set; }
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }

	public void Play() { Play("default"); }

	public void Play(string name)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		elapsed = 0;
		Playing = true;
	}

	public void Stop() { Playing = false; }

	void Update()
	{
		if (!Playing)
			return;
		elapsed += Engine.FrameTime;
		if (elapsed >= ClipLength - 1e-9)
		{
			Playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, CurrentClip);
		}
	}
}
