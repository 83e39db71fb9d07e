namespace Client.Event
{
    public enum GameEvent
    {
        NONE = 0,
        // Game
        GAME_START = 100,       //遊戲開始
        GAME_END_GAMEPLAY = 101,       //遊戲結束
        GAME_PLAY_START_DRAG_WEAPON = 102,     //遊戲中的開始拖拉武器
        GAME_PLAY_STOP_DRAG_WEAPON = 103,      //遊戲中的結束拖拉武器
        PLAY_AGAIN = 104,   //再玩一次

        // Weapon Menu
        UNLOCK_WEAPON = 200,   //解锁武器
        CHANGE_WEAPON = 201,    //改变武器
        SELECT_WEAPON = 202,   //选择武器
        REFLASH_WEAPON_MENU = 203, // 刷新武器介面
        REFLASH_SELECT_WEAPON = 204, //刷新挑選武器界面
		REFLASH_SHOP_MENU = 205, //刷新商店界面

		// Monster Menu
		BOOK_SELECT_MONSTER = 210, //選擇監獄頁面怪物
		BOOK_CHALLENGE_GATE = 211, //監獄頁面挑戰門

		// Shop Menu
		SHOP_SELECT_ITEM = 220, //點擊選除物品

		// World Menu
		MAP_SELECT_STAGE = 250, //地圖挑選關卡
		MAP_REFLASH_STAGE = 251, //地圖刷新關卡
		MAP_ENTER_BATTLE = 252, //進入戰鬥場景

        // Player
        DRAG_MONSTER = 300,    //拖拉怪兽
        DROP_MONSTER = 301,    //释放怪兽
        MONSTER_RESET = 400,    //怪兽重置
        MONSTER_DEAD = 401, //怪物死亡
        MONSTER_UNMOVABLE = 402, //怪物發呆
        MONSTER_HURT = 403, //怪物受傷
        MONSTER_CHANGE_IDLE = 404,      //怪獸反和
        MONSTER_ON_LOCK = 405,      //怪獸被鎖碰撞
        //Resource
        EARN_RESOURCE = 500,    //获得资源
        RESOURCE_COIN = 501, //Coin
        RESOURCE_TEMP_COIN = 502, //TemporaryCoin
        RESOURCE_DIAMOND = 503, //Diamond

        // Gift
        GIFT_ADD = 600, //獎勵添加

        //Data
        SAVE_PLAYER_DATA = 800,  //保存玩家数据
        ONLY_SAVE_TO_LOCAL_DATA = 801, //保存玩家数据到本地

        // Other Event
        LANGUAGE_CHANGE = 900,  // 语言类型变化
        RETURN_TO_MAP = 1000, //返回世界地圖
        WEAPON_CONTROLLER_STAET = 1100,
        WEAPON_CONTROLLER_STOP = 1101,
    }
}
