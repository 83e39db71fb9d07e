/*
 * Keeps the battle's monster objects and three caches, built on first use, for loaded textures,
 * materials and effect prefabs. InitializeMonster spawns the monster container and the model named
 * in GamePlayData.monsterData, then connects the model's MonsterController to this holder and to
 * GamePlayData. Each Load method loads from Resources once per name into its cache, and the
 * matching Get method reads the cache back. A Get logs and returns null when the name was never
 * loaded.
 */
using HitMonster.Game.Monster;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;
using System.Collections.Generic;

namespace HitMonster.Game
{
	/// <summary>
	/// 打怪遊戲場景中重要的物件
	/// </summary>
	public class GameObjectHolder : Singleton<GameObjectHolder>
	{
		public static string MONSTER_TEXTURE_PAYCH = "Prefab/Monsters/{0}/";
		public static string MONSTER_EFFECT_PAYCH = "Prefab/Effect/";

		public MonsterController monsterController;

		private Dictionary<string, Texture> monsterTextureResource;
		private Dictionary<string, UnityEngine.Material> monsterMaterialResource;
		private Dictionary<string, GameObject> monsterEffectResource;//目前被使用的特效

		public void InitializeMonster()
		{
			string newMusterPrefabPath = "Prefab/Monsters/Monster";
			GameObject mp = GameObjectSpawner.Spawn( GameObjectSpawner.SpawnPrefabFromResource( newMusterPrefabPath ), null, Vector3.zero, new Vector3( 2, 2, 2 ) );

			//載入主角model
			string prefabPath = "Prefab/Monsters/" + Singleton<GamePlayData>.Instance.monsterData.ModelName;
			// The model is spawned under the container. Its path comes from monsterData, so
			// GamePlayData.InitMonsterData must run first, which InitialState does.
			GameObject clone = GameObjectSpawner.Spawn( GameObjectSpawner.SpawnPrefabFromResource( prefabPath ), mp.transform );

			//檢查主角上有無加上MonsterController.cs
			monsterController = clone.GetComponent<MonsterController>();
			// The model prefab must carry a MonsterController; the component is enabled here and
			// given the same monster data.
			monsterController.enabled = true;
			monsterController.monsterData = Singleton<GamePlayData>.Instance.monsterData;

			//MonsterController.cs指定給GamePlayData
			Singleton<GamePlayData>.Instance.monsterController = monsterController;
		}


		public Texture GetMonsterTextureResource(string textureKey)
		{
			// Needs a Load call beforehand, because the dictionary is only created in
			// LoadMonsterTextureResource.
			if (monsterTextureResource.ContainsKey(textureKey))
			{
				return monsterTextureResource[textureKey];
			}
			else
			{
				Debug.LogError(string.Format("GameObjectHolder > GetMonsterTextureResource > {0}  Not Find", textureKey));
				return null;
			}
		}

		public void LoadMonsterTextureResource(string patch, string textureName)
		{
			if (monsterTextureResource == null)
			{
				monsterTextureResource = new Dictionary<string, Texture>();
			}

			// The key is the name alone, so a later call with a different path but the same name
			// keeps the first texture.
			if (!monsterTextureResource.ContainsKey(textureName))
			{
				string texturePath = string.Format("{0}{1}", patch, textureName);
				// The as-cast yields null for a missing asset or a non-Texture, and that null is
				// cached. The Get method then returns null without logging.
				Texture tex = Resources.Load(texturePath) as Texture;
				monsterTextureResource.Add(textureName, tex);
			}
		}

		public Material GetMonsterMaterialResource(string MaterialKey)
		{
			if (monsterMaterialResource.ContainsKey(MaterialKey))
			{
				return monsterMaterialResource[MaterialKey];
			}
			else
			{
				Debug.LogError(string.Format("GameObjectHolder > GetMonsterMaterialResource > {0}  Not Find", MaterialKey));
				return null;
			}
		}

		public void LoadMonsterMaterialResource(string patch, string MaterialName)
		{
			if (monsterMaterialResource == null)
			{
				monsterMaterialResource = new Dictionary<string, Material>();
			}

			// Uses the same name-only key and null caching as the texture cache.
			if (!monsterMaterialResource.ContainsKey(MaterialName))
			{
				string materialPath = string.Format("{0}{1}", patch, MaterialName);
				Material tex = Resources.Load(materialPath) as Material;
				monsterMaterialResource.Add(MaterialName, tex);
			}
		}



		public void LoadMonsterEffectResource(string effectName)
		{
			if (monsterEffectResource == null)
			{
				monsterEffectResource = new Dictionary<string, GameObject>();
			}

			if (!monsterEffectResource.ContainsKey(effectName))
			{
				// Effects always load from MONSTER_EFFECT_PAYCH; for example, "Fire" resolves to
				// "Prefab/Effect/Fire".
				string effectPath = string.Format("{0}{1}", MONSTER_EFFECT_PAYCH, effectName);
				GameObject tex = Resources.Load(effectPath) as GameObject;

				monsterEffectResource.Add(effectName, tex);
			}
		}

		public GameObject GetMonsterEffectResource(string EffectKey)
		{
			if (monsterEffectResource.ContainsKey(EffectKey))
			{
				return monsterEffectResource[EffectKey];
			}
			else
			{
				Debug.LogError(string.Format("GameObjectHolder > GetMonsterEffectResource > {0}  Not Find", EffectKey));
				return null;
			}
		}

	}
}
