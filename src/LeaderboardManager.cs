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
		int[] tmpdatas = new int[2];
		tmpdatas[0] = (int)UserData.loadCharacterUserData(1).best_distance;
		tmpdatas[1] = (int)UserData.loadCharacterUserData(1).best_height;
		return tmpdatas;
	}

}
