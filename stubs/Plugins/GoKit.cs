// Stand-in for the GoKit tween library: chains of scale tweens and delays that play on the
// engine stand-in's update or fixed step, as Go.defaultUpdateType names.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UpdateType
{
	Update,
	FixedUpdate
}

public enum EaseType
{
	Linear,
	EaseInCubic,
	EaseOutCubic
}

public static class Go
{
	public static UpdateType defaultUpdateType = UpdateType.Update;

	private static List<TweenChain> chains = new List<TweenChain>();

	static Go()
	{
		Engine.updateStep += () => Step(UpdateType.Update, Time.deltaTime);
		Engine.fixedStep += () => Step(UpdateType.FixedUpdate, 0.02f);
	}

	internal static void Add(TweenChain chain)
	{
		chains.Add(chain);
	}

	private static void Step(UpdateType type, float deltaTime)
	{
		foreach (TweenChain chain in chains.ToArray())
		{
			if (chain.updateType == type && !chain.Step(deltaTime))
			{
				chains.Remove(chain);
			}
		}
	}
}

public class TweenConfig
{
	internal float scaleTo;

	internal EaseType easeType;

	public TweenConfig scale(float endValue, bool isRelative)
	{
		scaleTo = endValue;
		return this;
	}

	public TweenConfig setEaseType(EaseType type)
	{
		easeType = type;
		return this;
	}
}

public class Tween
{
	private Transform target;

	internal float duration;

	private TweenConfig config;

	private bool started;

	private Vector3 from;

	public Tween(Transform target, float duration, TweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
	}

	/// <summary>
	/// Sets the target's scale for this share of the tween, from the scale it had at its start.
	/// </summary>
	internal void Apply(float share)
	{
		if (target == null)
		{
			return;
		}
		if (!started)
		{
			started = true;
			from = target.localScale;
		}
		float eased = share;
		if (config.easeType == EaseType.EaseInCubic)
		{
			eased = share * share * share;
		}
		else if (config.easeType == EaseType.EaseOutCubic)
		{
			eased = 1f - (1f - share) * (1f - share) * (1f - share);
		}
		float to = config.scaleTo;
		target.localScale = new Vector3(from.x + (to - from.x) * eased, from.y + (to - from.y) * eased, from.z + (to - from.z) * eased);
	}
}

public class TweenChain
{
	private List<KeyValuePair<Tween, float>> items = new List<KeyValuePair<Tween, float>>();

	private int index;

	private float elapsed;

	internal UpdateType updateType;

	public TweenChain append(Tween tween)
	{
		items.Add(new KeyValuePair<Tween, float>(tween, tween.duration));
		return this;
	}

	public TweenChain appendDelay(float delay)
	{
		items.Add(new KeyValuePair<Tween, float>(null, delay));
		return this;
	}

	public void play()
	{
		updateType = Go.defaultUpdateType;
		Go.Add(this);
	}

	/// <summary>
	/// Moves the chain on by deltaTime; false once it has finished.
	/// </summary>
	internal bool Step(float deltaTime)
	{
		elapsed += deltaTime;
		while (index < items.Count)
		{
			float length = items[index].Value;
			if (items[index].Key != null)
			{
				items[index].Key.Apply(Math.Min(elapsed / length, 1f));
			}
			if (elapsed < length)
			{
				return true;
			}
			elapsed -= length;
			index++;
		}
		return false;
	}
}
