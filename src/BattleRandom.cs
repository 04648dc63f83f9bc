/*
 * Wraps UnityEngine.Random so that the seed passed to Init, kept in Seed, makes battle rolls
 * repeatable. The int Range excludes max; the float Range includes it.
 */
using System;
using UnityEngine;

public static class BattleRandom
{
	private static int s_cur;

	public static int Seed { get; private set; }

	public static void Init(int seed, int size)
	{
		Seed = seed;
		UnityEngine.Random.seed = seed;
	}

	public static int Range(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static float Range(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}
}
