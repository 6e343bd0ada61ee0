/*
 * Overrides LoadScore to supply two scores, with index 0 the best distance and index 1 the best
 * height. Both are read from character 1's saved data and cut to whole numbers.
 */
using UnityEngine;
using Casual.GameCenter;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager : AbstractLeaderboardManager
{
		
	private static LeaderboardManager instance;
	public static LeaderboardManager Instance {
		get {
			if (instance == null) {
				instance = (LeaderboardManager)FindObjectOfType (typeof(LeaderboardManager));
			}
			
			return instance;
		}
	}

	protected override int[] LoadScore() {
		int[] scores = new int[2];
		scores[0] = (int)UserData.loadCharacterUserData(1).best_distance;
		scores[1] = (int)UserData.loadCharacterUserData(1).best_height;
		return scores;
	}

}
