/*
 * Checks the scene components a player sees: the game background's scroll, turn, render order and
 * darkening at the exit, quality-dependent detail, the moves counter and star mesh, the Escape
 * key, and the menu background and star total. Most tests load a scene, wait a short time and
 * compare a transform, material or label with its value before the wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneComponentTests : Play
{
	[Fact]
	public void TheLevelsBackgroundScrollsTurnsAndDarkensAtTheExit()
	{
		Load("Game");
		BGHolder background = Object.FindObjectOfType<BGHolder>();
		RenderQueue front = background.frontRenderQueue;
		Vector3 position = front.transform.localPosition;
		Transform detail = background.transform.Find("HighQualityDetail");
		float angle = detail.localEulerAngles.z;
		Wait(0.5f);
		Assert.NotEqual(position, front.transform.localPosition);
		Assert.True(detail.localEulerAngles.z > angle);
		Assert.Equal(3020, front.GetComponent<MeshRenderer>().material.renderQueue);
		Assert.Equal(new Vector2(2f, 0f), front.GetComponent<MeshFilter>().mesh.uv[1]);
		Assert.NotEqual(Vector2.zero, background.middleRenderQueue.GetComponent<MeshRenderer>().materials[0].GetTextureOffset("_MainTex"));

		// Tapping room (2, 2), at (600, 400), finishes the level; the result screen appears only
		// after the colour change, so it is still hidden at 4.8 s and shown a second later.
		TapRoom(2, 2);
		Wait(4.8f);
		Assert.Equal(new Color(0.1216f, 0.2431f, 0.502f, 1f), front.MaterialColor);
		Assert.False(Shown("ResultHolder"));
		Wait(1f);
		Assert.True(Shown("ResultHolder"));
		Assert.Equal(Color.white, front.GetComponent<MeshRenderer>().material.color);
	}

	[Fact]
	public void LowQualityLeavesOutTheHighQualityDetail()
	{
		// Quality is set before the load, because the background decides on its detail when it is
		// created.
		QualityManager.SetQuality(false);
		Load("Game");
		Assert.Equal(QualityManager.QualityState.low, QualityManager.qualityState);
		Assert.Null(Object.FindObjectOfType<BGHolder>().transform.Find("HighQualityDetail"));
	}

	[Fact]
	public void TheMovesCounterShowsTheMovesAndAStarMeshItsState()
	{
		Load("Game");
		NumberRenderer counter = Find<NumberRenderer>("MovesCounter");
		Assert.Equal("0", counter.label.text);
		TapRoom(0, 1);
		Wait(1f);
		Assert.Equal("1", counter.label.text);
		// A one-digit number hides digit 0.
		Assert.False(counter.numMesh.digits[0].gameObject.activeSelf);
		Assert.Equal(new Vector2(0.1f, 0f), counter.numMesh.digits[1].material.GetTextureOffset("_MainTex"));
		Key(KeyCode.R);
		Assert.Equal(0, counter.Number);

		StarMesh star = new GameObject("StarMesh", typeof(Image)).AddComponent<StarMesh>();
		star.starImage = star.GetComponent<Image>();
		star.fullStar = new Sprite { name = "FullStar" };
		star.fullStarMesh = new GameObject("FullStarMesh");
		star.emptyStarMesh = new GameObject("EmptyStarMesh");
		// Setting isFull alone must apply the full sprite and switch which star mesh is active.
		star.isFull = true;
		Assert.Equal("FullStar", star.starImage.sprite.name);
		Assert.True(star.fullStarMesh.activeSelf);
		Assert.False(star.emptyStarMesh.activeSelf);
	}

	[Fact]
	public void EscapeClicksTheBackButtonOfTheOpenScreen()
	{
		Load("Game");
		Click("Pause");
		Click("PauseDebug");
		Key(KeyCode.Escape);
		Assert.False(Shown("DebugScreen"));
	}

	[Fact]
	public void TheMenuBackgroundScrollsAndTheHudCountsStars()
	{
		// Two levels with 3 and 2 stars, so the HUD total is 5.
		PlayerPrefs.SetString("starList", "0:3,1:2");
		Load("MainMenu");
		Transform background = Find<BgScrollerUI>("Background").transform;
		Vector3 position = background.localPosition;
		Wait(0.5f);
		Assert.NotEqual(position, background.localPosition);
		Click("PressStart");
		Assert.Equal("5", Text("TotalStars"));
		Vector2 badge = Find<StarHolder>("StarHolder").GetComponent<RectTransform>().anchoredPosition;
		Click("Settings");
		// A round trip through settings must leave the star badge where it was.
		Click("SettingsClose");
		Assert.Equal(badge, Find<StarHolder>("StarHolder").GetComponent<RectTransform>().anchoredPosition);
	}
}
