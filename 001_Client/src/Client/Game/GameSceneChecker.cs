using UnityEngine;

namespace Client.Game
{
	/// <summary>
	/// Monster所有會碰觸到的瞬間撞擊身體的物件都有安裝檢測器
	/// </summary>
	public class GameSceneChecker
	{
		/// <summary>
		/// 所有瞬間撞擊身體的物件
		/// </summary>
		public bool HasStuffStuckOnOriginPoint
		{
			get;
			private set;
		}

		/// <summary>
		/// 設定身體有無撞擊瞬間撞擊身體的物件
		/// </summary>
		/// <param name="pIsOccupyingOriginPoint">被身體撞擊中的物件</param>
		public void SetOriginPointFlag( bool pIsOccupyingOriginPoint )
		{
			// Hit stuff
			HasStuffStuckOnOriginPoint = pIsOccupyingOriginPoint;

			if( HasStuffStuckOnOriginPoint )
			{
				Debug.Log("Stuff stuck on origin point.");
			}
		}

		/// <summary>
		/// 自己
		/// </summary>
		public static GameSceneChecker Instance
		{
			get;
			private set;
		}

		public static void DoInitialization()
		{
			Instance = new GameSceneChecker();
		}

	}
}
