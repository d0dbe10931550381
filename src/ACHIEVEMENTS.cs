/// <summary>
/// The achievements, in the row order of AchievementData/achievementData.txt (a value indexes
/// AchievementsController.achievements).
/// </summary>
public enum ACHIEVEMENTS
{
	Neural_Linking,
	Being_Social,
	Cutting_it_Close,
	Robots_of_a_Feather,
}
