/// <summary>
/// Holds seven achievement identifier strings as constants: one for completing each of chapters one
/// to five, and one each for finishing the game with the normal or the alternate ending.
/// </summary>
public static class GPGSWSIds {
	public const string achievement_complete_chapter_3 = "YOUR_ACHIEVEMENT_ID_CHAPTER_3";
	public const string achievement_complete_chapter_4 = "YOUR_ACHIEVEMENT_ID_CHAPTER_4";
	public const string achievement_complete_chapter_5 = "YOUR_ACHIEVEMENT_ID_CHAPTER_5";
	public const string achievement_complete_the_game_with_normal_ending = "YOUR_ACHIEVEMENT_ID_NORMAL_ENDING";
	public const string achievement_complete_the_game_with_alternate_ending = "YOUR_ACHIEVEMENT_ID_ALTERNATE_ENDING";
	public const string achievement_complete_chapter_1 = "YOUR_ACHIEVEMENT_ID_CHAPTER_1";
	public const string achievement_complete_chapter_2 = "YOUR_ACHIEVEMENT_ID_CHAPTER_2";
}
