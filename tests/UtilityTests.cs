/*
 * Checks the utility classes on their own: array index maths, encryption round trips, weighted
 * random picks, object pooling, particle clean-up, colour edits and real-time waits. Each test
 * builds the objects it needs and checks the results directly, waiting in scene time only where a
 * component works over frames.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

public class UtilityTests : Play
{
	[Fact]
	public void ArrayMapIndexesRowMajorIn2DAndDepthFirstIn3D()
	{
		ArrayMap<int> map = new ArrayMap<int>(4, 3);
		map[1, 2] = 7;
		// In a 4 by 3 map the index is first + second × 4, so [1, 2] is 1 + 8 = 9; a first index
		// of 4 is out of range.
		Assert.Equal(7, map[9]);
		Assert.Throws<IndexOutOfRangeException>(() => map[4, 0]);
		Assert.Same(map.ToArray(), map.ToArray());
		// For a 2 by 3 by 2 map, (1, 2, 1) gives 1 + 2 × 2 + 1 × 2 × 3 = 11.
		Assert.Equal(11, new ArrayMap<int>(2, 3, 2).GetItemIndex(1, 2, 1));
	}

	[Fact]
	public void EncryptionRoundTripsAndRefusesBadInput()
	{
		string secret = Encryption.Encrypt(new[] { 1, 2, 3 }, "password");
		// The same input and password give different output each time, yet both decrypt.
		Assert.NotEqual(secret, Encryption.Encrypt(new[] { 1, 2, 3 }, "password"));
		Assert.True(Encryption.TryDecrypt(secret, "password", out string plain));
		Assert.Equal("1,2,3", plain);
		Assert.False(Encryption.TryDecrypt(string.Empty, "password", out plain));
		Assert.False(Encryption.TryDecrypt("not base64!", "password", out plain));

		CultureInfo culture = CultureInfo.CurrentCulture;
		// Floats encrypted under a culture with a comma decimal separator must still come back
		// written with dots.
		CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "," } };
		try
		{
			Assert.True(Encryption.TryDecrypt(Encryption.Encrypt(new[] { 1.5f, 2.25f }, "password"), "password", out plain));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal("1.5,2.25", plain);
	}

	[Fact]
	public void WeightedRandomFollowsItsWeightsAndCurve()
	{
		Assert.Equal(2, WeightedRandom.GetInt(new[] { 0f, 0f, 1f }));
		AnimationCurve half = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 0.5f));
		// A flat curve at 0.5 with 4 picks index 2.
		Assert.Equal(2, WeightedRandom.GetInt(half, 4));
		WeightedRandom random = new WeightedRandom();
		Assert.Equal(0, random.Get(half, 0));
		Assert.Equal(2, random.Get(half, 4, 0));
		Assert.Equal(2, random.Get(half, 4, 0));
		// With equal weights the picks must alternate, never repeating the last one over ten
		// draws.
		int last = random.Get(new[] { 1f, 1f }, 1, 0);
		for (int i = 0; i < 10; i++)
		{
			int next = random.Get(new[] { 1f, 1f }, 1, 0);
			Assert.NotEqual(last, next);
			last = next;
		}
	}

	[Fact]
	public void ObjectPoolerHandsOutFreeObjectsAndGrows()
	{
		GameObject prefab = new GameObject("Prefab", typeof(ObjectPoolerHelper));
		GameObject holder = new GameObject("Pool");
		// The holder is inactive while the pool is set up, so the pooler's Awake does not run
		// before its objects are assigned.
		holder.SetActive(false);
		ObjectPooler pooler = holder.AddComponent<ObjectPooler>();
		ObjectPooler.PooledObject pooled = new ObjectPooler.PooledObject { identifier = "p", pooledObject = prefab, pooledAmount = 2, haveObjectPoolerHelper = true };
		pooler.objects = new[] { pooled };
		holder.SetActive(true);

		GameObject first = pooler.GetPooledObject("p");
		Assert.Equal("Prefab(Clone)_0", first.name);
		first.SetActive(true);
		// The only other clone is marked used, so the next request has to grow the pool to 3 and
		// hand out the new, inactive clone.
		pooled.pooledObjects[1].GetComponent<ObjectPoolerHelper>().used = true;
		Assert.False(pooler.GetPooledObject("p").activeSelf);
		Assert.Equal(3, pooled.pooledAmount);
		pooled.willGrow = false;
		pooled.pooledObjects[2].SetActive(true);
		// With growth off and every clone busy, a request returns null, as does one for an unknown
		// identifier.
		Assert.Null(pooler.GetPooledObject("p"));
		Assert.Null(pooler.GetPooledObject("missing"));
	}

	[Fact]
	public void ParticleHelperRetiresItsObjectWhenTheEffectEnds()
	{
		GameObject effect = new GameObject("Effect", typeof(ParticleSystem));
		effect.GetComponent<ParticleSystem>().duration = 0.5f;
		effect.SetActive(false);
		// The helper is added while the object is inactive, so it starts with the 0.5 s duration
		// already set; the object is still active at 0.4 s and gone by 0.6 s.
		effect.AddComponent<ObjectPoolerParticleHelper>();
		effect.SetActive(true);
		Wait(0.4f);
		Assert.True(effect.activeSelf);
		Wait(0.2f);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void ColorUtilChangesOnlyTheChannelAsked()
	{
		Color color = ColorUtil.UpdateAlphaOnColor(ColorUtil.GetRed(), 0.25f);
		Assert.Equal(new Color(1f, 0f, 0f, 0.25f), color);
		Assert.Equal(new Color(1f, 0.5f, 0f, 0.25f), ColorUtil.UpdateGreenOnColor(color, 0.5f));
	}

	[Fact]
	public void WaitForRealSecondsIgnoresTimeScale()
	{
		bool done = false;
		// Scene time is frozen, so only a real-time wait can finish; Play restores the time scale
		// for the next test.
		Time.timeScale = 0f;
		// The pooler helper only serves as a MonoBehaviour to run the coroutine.
		new GameObject("Runner", typeof(ObjectPoolerHelper)).GetComponent<ObjectPoolerHelper>().StartCoroutine(Run(() => done = true));
		Wait(0.9f);
		Assert.False(done);
		Wait(0.2f);
		Assert.True(done);
	}

	static IEnumerator Run(Action done)
	{
		yield return CoroutineUtil.WaitForRealSeconds(1f);
		done();
	}
}
