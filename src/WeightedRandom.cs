/*
 * Draws random integers weighted either by an AnimationCurve or by an array of relative weights,
 * and can reject a draw that would repeat recent values too often. Accepted values are pushed to
 * the front of a fixed-size history. A rejected draw is retried recursively, and the tries counter
 * makes sure a value is accepted after at most 20 draws.
 */
using UnityEngine;

public class WeightedRandom
{
	private int[] history;
	private int tries;
	private int maxTries = 20;

	public WeightedRandom(int memory = 10)
	{
		// The history starts as all zeros, so 0 counts as the previous value until real draws
		// replace it.
		history = new int[memory];
	}

	public int Get(AnimationCurve curve, int maxValue = 1, int repeats = -1)
	{
		if(maxValue == 0)
		{
			Debug.LogWarning("WeightedRandom.Get() got maxValue of 0");
			return 0;
		}

		// Gives 0 to maxValue inclusive; e.g. maxValue 4 with a curve value of 0.6 rounds 2.4 to
		// 2.
		int value = Mathf.RoundToInt(maxValue * WeightedRandom.GetFloat(curve));
		if(IsRepeated(value, repeats))
		{
			return Get(curve, maxValue, repeats);
		}
		
		AddToHistory(value);

		return value;
	}

	public int Get(float[] probabilities, int maxValue = 1, int repeats = -1)
	{
		if(maxValue == 0)
		{
			Debug.LogWarning("WeightedRandom.Get() got maxValue of 0");
			return 0;
		}

		float sample = GetFloat(probabilities);
		int value = probabilities.Length - 1;
		// Subtracts each weight in turn; e.g. with weights [1, 3] and sample 2.5, index 0 is
		// skipped, leaving 1.5 < 3, so 1 is chosen.
		for (int i = 0; i < probabilities.Length; i++) 
		{
			if (sample < probabilities[i]) 
			{
				value = i;
				break;
			}
			sample -= probabilities[i];
		}
		if(IsRepeated(value, repeats))
		{
			return Get(probabilities, maxValue, repeats);
		}
		AddToHistory(value);

		return value;
	}

	public bool IsRepeated(int value, int repeats)
	{
		tries ++;
		if(tries >= maxTries)
		{
			tries = 0;
			return false;
		}
		// repeats is how many times in a row a value may repeat: a value is rejected only when it
		// equals every one of history[0..repeats], and -1 turns the check off.
		if(repeats >= 0 && history != null && history.Length > 0)
		{
			if(repeats == 0)
			{
				if(history[0] == value)
				{
					return true;
				}
			}
			else if(repeats == 1 && history.Length > 1)
			{
				if((history[0] == value && history[1] == value))
				{
					return true;
				}
			}
			else if(repeats > 1)
			{
				int count = 0;
				for(int i = 0; i < repeats + 1; i++)
				{
					if(i < history.Length && history[i] == value)
					{
						count++;
						Debug.Log("- Value: <color=red>" + value + "</color> is repeated " + count + " times, " + repeats + " repeats allowed");
					}
					else
					{
						count = 0;
						continue;
					}
				}
				
				if(count > repeats)
				{
					return true;
				}
			}
		}
		tries = 0;
		return false;
	}

	void AddToHistory(int value)
	{
		int[] newHistory = new int[history.Length];

		// The newest value goes to index 0 and the oldest drops off the end.
		newHistory[0] = value;
		for(int i = 1; i < history.Length; i++)
		{
			newHistory[i] = history[i - 1];
		}

		history = newHistory;
	}

	public static int GetInt(float[] probabilities)
	{
		float sample = GetFloat(probabilities);
		for (int i = 0; i < probabilities.Length; i++) 
		{
			if (sample < probabilities[i]) 
			{
				return i;
			}
			sample -= probabilities[i];
		}
		return probabilities.Length - 1;
	}

	public static int GetInt(AnimationCurve curve, int maxValue = 1)
	{
		return Mathf.RoundToInt(maxValue * WeightedRandom.GetFloat(curve));
	}

	public static float GetFloat(AnimationCurve curve)
	{
		return Mathf.Clamp01(curve.Evaluate(UnityEngine.Random.value));
	}

	private static float GetFloat(float[] probabilities)
	{
		float total = 0;
		foreach(float value in probabilities)
		{
			total += value;
		}
		return UnityEngine.Random.value * total;
	}
}
