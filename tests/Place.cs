using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Places level objects in the level scene as its scene data would: each is built inactive with
/// its components, fields, tag and layer, then activated.
/// </summary>
static class Place
{
	public const int Walls = 1 << Scenes.Brick, Platforms = 1 << Scenes.Ground | 1 << Scenes.Brick;
	public static readonly string EnemyTag = Play.Hidden("Bi0dNRc="), BrickTag = Play.Hidden("ATEROwU=");

	public static GameObject Make(string name, float x, float y, int layer = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { layer = layer, tag = tag };
		go.SetActive(false);
		go.transform.position = new Vector3(x, y);
		return go;
	}

	public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A solid block, active at once, from x0 to x1 with its top at top.</summary>
	public static GameObject Block(float x0, float x1, float top, int layer = Scenes.Ground, string tag = "Untagged")
	{
		GameObject go = Make("block", (x0 + x1) / 2, top - 0.5f, layer, tag);
		Box(go, x1 - x0, 1, false);
		go.SetActive(true);
		return go;
	}

	/// <summary>A trigger body moved by a character controller that stands on the platforms.</summary>
	public static GameObject Body(string name, float x, float y, float size, int layer = 0, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y, layer, tag);
		Box(go, size, size, true);
		go.AddComponent<CharacterController2D>().platformMask = Platforms;
		return go;
	}

	/// <summary>An enemy standing on whatever lies under x, with its head trigger as first child.</summary>
	public static EnemyController Enemy(TypeEnemy type, float x, float y = 0.25f)
	{
		GameObject go = Body("enemy", x, y, 0.5f, Scenes.Enemy, EnemyTag);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<Rigidbody2D>();
		GameObject head = Scenes.Child("head", go);
		head.layer = Scenes.HeadTrigger;
		Box(head, 0.4f, 0.1f, true);
		EnemyController enemy = go.AddComponent<EnemyController>();
		enemy.typeEnemy = type;
		enemy.groundMask = Platforms;
		enemy.groundMaskBrick = Walls;
		return enemy;
	}

	public static T On<T>(T component) where T : Component
	{
		component.gameObject.SetActive(true);
		return component;
	}

	/// <summary>The highest that t rises over that many seconds of frames.</summary>
	public static float MaxY(Transform t, float seconds)
	{
		float max = t.position.y;
		for (int i = 0; i < seconds / Host.FrameTime; i++)
		{
			Host.Wait(Host.FrameTime);
			max = Math.Max(max, t.position.y);
		}
		return max;
	}
}
