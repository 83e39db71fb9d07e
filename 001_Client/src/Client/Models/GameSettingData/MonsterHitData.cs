/*
 * Settings for how a monster reacts to hits, split by hit attribute. Each status class below
 * carries a Reaction map from a string key to a pair of body and head names. Some add one extra
 * field, and all inherit AttributeType, a MonsterHitDataType from MonsterAnimatorOverrideState.
 * These classes sit outside any namespace. MonsterHitData, the row type for MonsterHitDataList,
 * keeps each status as a plain string property named like the matching class, and nothing in this
 * file converts between the two.
 */
using Newtonsoft.Json;
using EvtaRio.Library;
using System.Collections.Generic;
using static HitMonster.Game.Monster.MonsterAnimatorOverrideState;

/// <summary>
/// The base of every status class. AttributeType uses the same enum that WeaponData uses for
/// Attribute and DeadAttribute.
/// </summary>
public class MonsterHitBaseData
{
    [JsonProperty]
    public MonsterHitDataType AttributeType { get; private set; }
}

public class BaseStatus :MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }
}

public class NoneStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }
}
public class CuttingStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }

    [JsonProperty]
    public string Profile { get; private set; }

}

public class HeavyPressureStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }

    [JsonProperty]
    public string DeadPerformance { get; private set; }

}

public class CombustionStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }
}

public class PoisonStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }
}

public class CorrosionStatus : MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }
}

public class ThunderStatus: MonsterHitBaseData
{
    [JsonProperty]
    public Dictionary<string, changBodyAndHeadData> Reaction { get; private set; }

    /// <summary>
    /// Thunder alone adds an array of body and head pairs besides its Reaction map.
    /// </summary>
    [JsonProperty]
    public changBodyAndHeadData[] Performed { get; private set; }

}

/// <summary>
/// A body name and a head name used together; this is the value type of every Reaction map.
/// </summary>
public class changBodyAndHeadData
{
    [JsonProperty]
    public string body { get; private set; }

    [JsonProperty]
    public string head { get; private set; }
}


namespace Client.Models.GameSettingData
{
    /// <summary>
    /// A row keyed by ID. Each status property is a string, not the typed status class of the same
    /// name.
    /// </summary>
    public class MonsterHitData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string BaseStatus { get; private set; }

        [JsonProperty]
        public string NoneStatus { get; private set; }

        [JsonProperty]
        public string CuttingStatus { get; private set; }

        [JsonProperty]
        public string HeavyPressureStatus { get; private set; }

        [JsonProperty]
        public string CombustionStatus { get; private set; }

        [JsonProperty]
        public string PoisonStatus { get; private set; }

        [JsonProperty]
        public string CorrosionStatus { get; private set; }

        [JsonProperty]
        public string ThunderStatus { get; private set; }

        public const string SETTING_FILE = "MonsterHitDataList";
    }

}
