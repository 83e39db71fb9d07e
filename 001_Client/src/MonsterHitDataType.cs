public enum MonsterHitDataType
{
    NoneStatus,               //无状态
    CuttingStatus,            //斩
    HeavyPressureStatus,      //压
    CombustionStatus,         //燃烧
    PoisonStatus,             //毒
    CorrosionStatus,          //腐蚀
    ThunderStatus,            //雷
    DragStatus,               //拖拉
}
