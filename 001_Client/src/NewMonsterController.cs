/*
 * Swaps the head and body textures of a skinned monster when it is hit, driven by JSON reaction
 * data read from MonsterHitData entry "0". Start loads the game settings, fetches that entry and
 * preloads every reaction texture under a path built from the object's name. OnHurtEvent
 * deserializes the same JSON, applies the textures for nowReaction and schedules
 * SetMonsterResourceTexture after HURT_OVER_TIME. Only the NoneStatus weapon attribute does
 * anything; every other attribute falls through empty branches.
 */
using UnityEngine;
using HitMonster.Game;
using EvtaRio.Library;
using System;
using Client.Models.GameSettingData;
using Newtonsoft.Json;

public class NewMonsterController : MonoBehaviour
{
    /// <summary>
    /// Seconds that Invoke waits before SetMonsterResourceTexture runs after a hit.
    /// </summary>
    private const float HURT_OVER_TIME = 0.5f;

    /// <summary>
    /// Chooses the switch branch both when textures are preloaded and when a hit is handled.
    /// </summary>
    public MonsterHitDataType nowWeaponAttribute;
    public TestReaction nowReaction = TestReaction.Health;
    /// <summary>
    /// Snapshot of nowWeaponAttribute taken at hit time, so the delayed callback follows the same
    /// branch even if the public field changes within the 0.5 seconds.
    /// </summary>
    private MonsterHitDataType OnHurtWeaponAttribute;
    private MonsterHitData monsterHitData;
    private NoneStatus statusReaction;
    private SkinnedMeshRenderer meshRenderer;
    private Texture headTexture;
    private Texture bodyTexture;

    // Start is called before the first frame update
    void Start()
    {
        meshRenderer = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        // The textures the monster has before any hit, put back after each hit.
        headTexture = GetHeadMaterial(meshRenderer)?.mainTexture;
        bodyTexture = GetBodyMaterial(meshRenderer)?.mainTexture;
        // GameSettingDataManager.Load must run before GetData can return the hit data.
        GameSettingDataManager.Load(GameSettingArgumentGenerator.CreateArgumentsContainer());
        monsterHitData = GameSettingDataManager.GetData<MonsterHitData>("0");
        InitializedMonsterTexture();
    }

    void FixedUpdate()
    {
        
    }

    public void OnHurt()
    {
        OnHurtEvent();
    }

    private TestReaction ClickReaction()
    {
        return nowReaction;
    }

    //受擊判定
    public void OnHurtEvent()
    {
        OnHurtWeaponAttribute = nowWeaponAttribute;
        switch (nowWeaponAttribute)
        {
            case MonsterHitDataType.NoneStatus:
                // The JSON is deserialized again on every hit; Reaction is looked up by the enum
                // name as a string, e.g. TestReaction.Health becomes "Health".
                NoneStatus result = JsonConvert.DeserializeObject <NoneStatus>(monsterHitData.NoneStatus);

                // An empty or null texture name leaves that part of the monster unchanged.
                if (!string.IsNullOrEmpty(result.Reaction[ClickReaction().ToString()].head))
                {
                    // Needs a material whose name contains "head", because GetHeadMaterial returns
                    // null otherwise.
                    GetHeadMaterial(meshRenderer).mainTexture = Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(result.Reaction[ClickReaction().ToString()].head);
                }

                if (!string.IsNullOrEmpty(result.Reaction[ClickReaction().ToString()].body))
                {
                    GetBodyMaterial(meshRenderer).mainTexture = Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(result.Reaction[ClickReaction().ToString()].body);
                }

                // Invoke finds the method by its name string, so renaming
                // SetMonsterResourceTexture needs this string changed too; each hit queues its own
                // call.
                Invoke("SetMonsterResourceTexture", HURT_OVER_TIME);
                break;
            case MonsterHitDataType.CuttingStatus:
                break;
            case MonsterHitDataType.HeavyPressureStatus:
                break;
            case MonsterHitDataType.CombustionStatus:
                break;
            case MonsterHitDataType.PoisonStatus:
                break;
            case MonsterHitDataType.CorrosionStatus:
                break;
            case MonsterHitDataType.ThunderStatus:
                break;
            default:
                break;
        }
    }

    //受擊後轉回原本圖片
    private void SetMonsterResourceTexture()
    {
        // Switches on the attribute recorded at hit time, not on the current nowWeaponAttribute.
        switch (OnHurtWeaponAttribute)
        {
            case MonsterHitDataType.NoneStatus:
                NoneStatus result = JsonConvert.DeserializeObject<NoneStatus>(monsterHitData.NoneStatus);

                if (!string.IsNullOrEmpty(result.Reaction[ClickReaction().ToString()].head))
                {
                    GetHeadMaterial(meshRenderer).mainTexture = headTexture;
                }

                if (!string.IsNullOrEmpty(result.Reaction[ClickReaction().ToString()].body))
                {
                    GetBodyMaterial(meshRenderer).mainTexture = bodyTexture;
                }
                break;
            case MonsterHitDataType.CuttingStatus:
                break;
            case MonsterHitDataType.HeavyPressureStatus:
                break;
            case MonsterHitDataType.CombustionStatus:
                break;
            case MonsterHitDataType.PoisonStatus:
                break;
            case MonsterHitDataType.CorrosionStatus:
                break;
            case MonsterHitDataType.ThunderStatus:
                break;
            default:
                break;
        }
    }

    //測試用更改武器召喚下一隻怪物
    public void OnChangeWeapon()
    {
        // Runs the preload again for the current nowWeaponAttribute.
        InitializedMonsterTexture();
    }

    private void InitializedMonsterTexture()
    {

        switch (nowWeaponAttribute)
        {
            case MonsterHitDataType.NoneStatus:
                NoneStatus responesData = JsonConvert.DeserializeObject<NoneStatus>(monsterHitData.NoneStatus);

                // Keeps the part of the object name before the first '(', e.g. "Slime(Clone)"
                // becomes "Slime", and formats it into the texture folder path.
                string monsterTexturePath = string.Format(GameObjectHolder.MONSTER_TEXTURE_PAYCH, gameObject.name.Split('(')[0]);

                // Visits every TestReaction name, so each one must exist as a key in the JSON
                // Reaction data.
                foreach (string item in Enum.GetNames(typeof(TestReaction)))
                {
                    if (!string.IsNullOrEmpty(responesData.Reaction[item].body))
                    {
                        // Each non-empty body and head name is loaded under this monster's path,
                        // by the same name that the hit handling passes to
                        // GetMonsterTextureResource.
                        Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(monsterTexturePath, responesData.Reaction[item].body);
                    }

                    if (!string.IsNullOrEmpty(responesData.Reaction[item].head))
                    {
                        Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(monsterTexturePath, responesData.Reaction[item].head);
                    }

                    if (!string.IsNullOrEmpty(responesData.Reaction[item].body))
                    {
                        Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(monsterTexturePath, responesData.Reaction[item].body);
                    }

                    if (!string.IsNullOrEmpty(responesData.Reaction[item].head))
                    {
                        Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(monsterTexturePath, responesData.Reaction[item].head);
                    }
                }
                break;
            case MonsterHitDataType.CuttingStatus:
                break;
            case MonsterHitDataType.HeavyPressureStatus:
                break;
            case MonsterHitDataType.CombustionStatus:
                break;
            case MonsterHitDataType.PoisonStatus:
                break;
            case MonsterHitDataType.CorrosionStatus:
                break;
            case MonsterHitDataType.ThunderStatus:
                break;
            default:
                break;
        }
    }

    //測試
    public enum TestReaction
    {
        /// <summary>
        /// These names double as the string keys of Reaction in the NoneStatus JSON.
        /// </summary>
        Dead,
        Serious,
        Minor,
        Health,
    }

    /// <summary>
    /// Returns the first material whose name contains "head" (case-sensitive), or null.
    /// Renderer.materials gives this renderer its own material instances, so texture changes stay
    /// on this monster.
    /// </summary>
    private Material GetHeadMaterial(Renderer renderer)
    {
        foreach (Material material in renderer.materials)
        {
            if (material.name.Contains("head"))
            {
                return material;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as GetHeadMaterial, matching "body" instead.
    /// </summary>
    private Material GetBodyMaterial(Renderer renderer)
    {
        foreach (Material material in renderer.materials)
        {
            if (material.name.Contains("body"))
            {
                return material;
            }
        }
        return null;
    }
}
