/*
 * Data tables: the collectible hidden in each level, by level number 0..18, and the description of
 * each of the 24 achievements, by achievement number 1..24.
 */
public class LevelsClass
{
	public static string[] levelCollectibles =
	{
		string.Empty, string.Empty, "lamp", "vase", "portrait", string.Empty, "cookiejar", "ovenmitts", "lasagna", string.Empty,
		"clock", "socks", "teddybear", "flowerpot", "larva", "bird", string.Empty, string.Empty, string.Empty
	};

	public static string[] achieveTexts = new string[25];

	static LevelsClass()
	{
		for (int i = 1; i < achieveTexts.Length; i++)
		{
			achieveTexts[i] = "Achievement " + i;
		}
	}
}
