/*
 * Random picking helpers: extension methods that pick a random element of an array or sequence,
 * and a GameObject holder that returns one by index or at random.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;

public static class RandomExtensions
{
	public static T Rnd<T>(this T[] items) { return items[UnityEngine.Random.Range(0,items.Length)]; }
    public static T Rnd<T>(this IEnumerable<T> items) { return items.ToList()[UnityEngine.Random.Range(0, items.Count())]; }
}

public class RandomFactory
{
	public GameObject[] Objects;

	public GameObject Get(int i)
	{
		// Out-of-range indexes return null instead of throwing.
		if(i>=0 && i < Objects.Length)
		{
			return Objects[i];
		}
		return null;
	}

	public GameObject GetRandom()
	{
		// The integer Random.Range excludes the max, so indexes run 0..Length-1. An empty array
		// gives 0, which then returns null.
		return Get(UnityEngine.Random.Range(0,Objects.Length));
	}

}
