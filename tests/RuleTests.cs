/*
 * Checks the game rules apart from the menu: which room sides allow a route, how moves turn into
 * stars, how results are saved per level pack, and when a next level is available. Tests call the
 * rule classes directly or through their static events and read the shared tracker and saved keys.
 * Two of them also cover a bad level load and text lookup.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	static Room MakeRoom(int row, int col, string sides)
	{
		Room room = new GameObject("Room", typeof(Room)).GetComponent<Room>();
		for (int side = 0; side < 4; side++)
		{
			// A side is open only when the sides string contains that side's name, so "R" opens
			// only the side named R.
			room.walls[side] = sides.Contains(Room.sideNames[side]) ? WallData.State.Open : WallData.State.Closed;
		}
		room.Place(new RoomPos(row, col), Vector3.zero);
		return room;
	}

	[Fact]
	public void ARouteNeedsBothFacingSidesOpen()
	{
		Room left = MakeRoom(0, 0, "R");
		Room right = MakeRoom(0, 1, "U");
		Room below = MakeRoom(1, 0, "U");
		// Left opens only R and right opens only U, so no facing pair is open; below opens only U
		// while left keeps every other side closed.
		Assert.Null(PathFinder.GetShortestPath(new[] { left, right, below }, left, right));
		Assert.Null(PathFinder.GetShortestPath(new[] { left, right, below }, left, below));

		// Opening side 3 on the right room makes the route exist, so side 3 is the side that faces
		// left.
		right.walls[3] = WallData.State.Open;
		RoomConnection[] path = PathFinder.GetShortestPath(new[] { left, right, below }, left, right);
		Assert.Single(path);
		Assert.Same(right, path[0].to);
	}

	[Fact]
	public void MovesCountUpDownAndPastEachStarLimit()
	{
		TrackingManager tracker = TrackingManager.tracker;
		// Limits are 2, 3 and 5, and a limit counts as passed once moves reach it: at 2 moves
		// currStar is 1 and movesLeft is 3 − 2 = 1. At 5 moves all three are passed and movesLeft
		// is 0, and one undo back to 4 leaves two passed.
		tracker.stars = new[] { 2, 3, 5 };
		GameEvents.RegisterMoveEvent(true);
		GameEvents.UndoMoveEvent();
		Assert.Equal(0, tracker.moves);
		GameEvents.RegisterMoveEvent();
		GameEvents.RegisterMoveEvent();
		Assert.Equal(1, tracker.currStar);
		Assert.Equal(1, tracker.movesLeft);
		GameEvents.RegisterMoveEvent();
		GameEvents.RegisterMoveEvent();
		GameEvents.RegisterMoveEvent();
		Assert.Equal(3, tracker.currStar);
		Assert.Equal(0, tracker.movesLeft);
		GameEvents.UndoMoveEvent();
		Assert.Equal(2, tracker.currStar);
	}

	[Fact]
	public void SavingKeepsTheBestStarsUnderThePacksOwnKeys()
	{
		TrackingManager tracker = TrackingManager.tracker;
		tracker.stars = new[] { 4, 5, 6 };
		tracker.moves = 4;
		SystemEvents.SaveLevelDataEvent();
		tracker.moves = 6;
		// The weaker second result at 6 moves must not replace the earlier 3 stars.
		SystemEvents.SaveLevelDataEvent();
		Assert.Equal(3, PlayerPrefsManager.instance.GetStars(0, 0));
		Assert.Equal("0:3", PlayerPrefs.GetString("starList"));

		// The other pack saves the same level under starListp2, with 6 moves giving 1 star;
		// finally restores the default pack because the field is static.
		LevelPackManager.currPackData = new LevelPackData { packID = "p2" };
		try
		{
			Assert.False(PlayerPrefsManager.instance.IsLevelCleared(0, 0));
			SystemEvents.SaveLevelDataEvent();
			Assert.Equal("0:1", PlayerPrefs.GetString("starListp2"));
		}
		finally
		{
			LevelPackManager.currPackData = new LevelPackData { packID = "Default" };
		}
	}

	[Fact]
	public void TheNextLevelIsAvailableOnlyAfterAClearAndWhileTheFileHasOne()
	{
		Assert.False(PlayerPrefsManager.instance.IsNextLevelAvailable(0, 0));
		PlayerPrefs.SetString("completedLevels", "0,74");
		Assert.True(PlayerPrefsManager.instance.IsNextLevelAvailable(0, 0));
		// Level (4, 14) has no level after it in the file, so it is refused even though it is
		// marked complete.
		Assert.False(PlayerPrefsManager.instance.IsNextLevelAvailable(4, 14));
	}

	[Fact]
	public void AnUnknownLevelFailsToLoadAndTheLevelStays()
	{
		Load("Game");
		SystemEvents.LoadLevelEvent(5, 0);
		Wait(0.5f);
		// The message numbers the level from one, so index (5, 0) shows as 6-1.
		Assert.Contains("No level 6-1 in the level file", Log);
		Assert.Equal(0, TrackingManager.tracker.currChapter);
		Assert.NotNull(Object.FindObjectOfType<Character>());
	}

	[Fact]
	public void LocalizationFormatsKeysAndShowsOtherTextAsGiven()
	{
		Assert.Equal("3 hints", Localization.GetLocalizedString("ID_HINTS_AMOUNT", 3));
		Assert.Equal("Ready text", Localization.GetLocalizedString("Ready text"));
	}
}
