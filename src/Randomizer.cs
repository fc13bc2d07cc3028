/*
 * Draws the whole numbers of a range [min, max) in random order without repeats. When all are
 * drawn, a new round starts, whose first number differs from the last one drawn (ranges of two
 * or more). An empty range always answers min.
 */
using System.Collections.Generic;
using UnityEngine;

public class Randomizer
{
	private int min;
	private int max;
	private List<int> left = new List<int>();
	private int last = int.MinValue;

	public Randomizer(int count) : this(0, count)
	{
	}

	public Randomizer(int min, int max)
	{
		this.min = min;
		this.max = Mathf.Max(min, max);
	}

	public int GetRandom()
	{
		if(max - min < 1){
			return min;
		}
		if(left.Count == 0){
			for(int n = min; n < max; n++){
				left.Add(n);
			}
		}
		int k = Random.Range(0, left.Count);
		if(left[k] == last && left.Count > 1){
			k = (k + 1) % left.Count;
		}
		last = left[k];
		left.RemoveAt(k);
		return last;
	}
}
