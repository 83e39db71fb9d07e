namespace Client.Models.GameSettingData
{
    public enum ConfigType
    {
        Advertisement_Cycle, //广告的出现周期
        Advertisement_Reward, //广告看了后的报酬
        Monster_Move_Speed,	//怪物移动速度
        Critical_Strike, //暴击的倍率
        Critical_Strike_Magnification, //暴击要攻击哪些隻怪
        Critical_Strike_def_Color, //暴擊時顏色
        Critical_Strike_Color, //暴擊時顏色
        Monster_Dead_Money_Proportion, //怪物死亡倍率
        Monster_Talk_CD,  //怪物自言自语时间
        Monster_Hurt_Talk_Proportion, //怪物被攻击时换表情的概率
        Monster_Talk_TIme, //怪物用言当时间

		Rainbow_Money_Currency,	//彩虹的揺錢樹每次揺出來是哪種貨幣
		Teaching_Time,	//教學關卡的倒數時間
		FinalStageID,//最後一關的玩法關卡（用來判斷教學的時候是否在玩特定關卡）
		ComboContinuedTime,		//正常化
		FirstBuyWeaponTeachMonsterHP,//教學關第一隻怪物血量

		DropHurtSpeed,//怪物拋飛的攻速
		ChangeMonsterAnimatorTime,//怪物重播切換Animator開頭動畫時間
    }
}
