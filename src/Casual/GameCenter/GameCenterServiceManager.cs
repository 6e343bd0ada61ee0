namespace Casual.GameCenter
{
	/// <summary>
	/// Signs the player in to Google Play and tells whether requests to it can be made.
	/// </summary>
	public class GameCenterServiceManager
	{
		protected static GameCenterServiceManager instance;
		public static GameCenterServiceManager Instance {
			get {
				if (instance == null) {
					instance = new GameCenterServiceManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// ログインしていなければログインする
		/// </summary>
		public void Init()
		{
			if(IsConnect()) return;
			SA_Singleton<GooglePlayConnection>.Instance.Connect();
		}

		public bool IsConnect()
		{
			return GooglePlayConnection.IsConnected;
		}

		public bool CanRequest {
			get {
				return IsConnect();
			}
		}
	}
}
