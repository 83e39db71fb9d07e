/*
 * Swaps textures on a monster's skinned mesh material to show reactions: head images go to the
 * _OverlayTex slot and body images to _MainTex. Init stores the controller, renderer and hit data,
 * then preloads every texture named in the JSON status blocks and keeps the deserialized
 * BaseStatus. The hit, drag and reset paths read that BaseStatus. HurtShow and
 * ThunderStatusHitPerformed set a temporary texture and schedule SetMonsterResourceTexture 0.5
 * seconds later, which restores the texture for the current click reaction. SetHeadAndBodyTexture
 * cancels that pending reset. Init must run before HurtShow or SetMonsterResourceTexture, which
 * read MonsterBaseStatus without a null check.
 */
using Client.Models.GameSettingData;
using Newtonsoft.Json;
using EvtaRio.Library;
using UnityEngine;

namespace HitMonster.Game.Monster
{
    public class MonsterMaterialController:MonoBehaviour
    {
        MonsterController monsterController;
        MonsterHitData monsterHitData;
        SkinnedMeshRenderer meshRenderer;
        /// <summary>
        /// Filled only at the end of InitializedMonsterTexture. Until then OnDrag does nothing.
        /// </summary>
        BaseStatus MonsterBaseStatus;
        /// <summary>
        /// The fields must be set before InitializedMonsterTexture runs, because it reads
        /// monsterHitData and this object's name.
        /// </summary>
        public void Init(MonsterController _monsterController,SkinnedMeshRenderer _meshRenderer,MonsterHitData _monsterHitData)
        {
            monsterController = _monsterController;
            meshRenderer = _meshRenderer;
            monsterHitData = _monsterHitData;
            InitializedMonsterTexture();
        }

        public void HurtShow()
        {
            // A monster with the thunder attribute plays its own shock sequence instead of the Hit
            // overlay.
            if(monsterController.AttachAttribute != MonsterHitDataType.ThunderStatus)
            {
                // Only the head overlay changes here; the body texture stays as it was.
                if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction["Hit"].head))
                    SetHeadMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(MonsterBaseStatus.Reaction["Hit"].head));
                // Invoke goes by the method name as a string, so renaming
                // SetMonsterResourceTexture breaks this with no compile error. Rapid hits queue
                // several invokes, but the first to fire cancels the rest.
                Invoke("SetMonsterResourceTexture", 0.5f);
            }
            else
            {
                ThunderStatusHitPerformed();
            }
        }
        
        /// <summary>
        /// A null or empty name leaves that slot unchanged. SetHeadAndBodyTexture clears the slot
        /// instead.
        /// </summary>
        public void SetHeadAndBodyReactionTexture(string headTexture, string bodyTexture)
        {
            if (!string.IsNullOrEmpty(headTexture))
            {
                SetHeadMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(headTexture));
            }
            if (!string.IsNullOrEmpty(bodyTexture))
            {
                SetBodyMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(bodyTexture));
            }
        }

        private void SetHeadAndBodyTexture(string headTexture, string bodyTexture, bool ReactionTextureRemove =true)
        {
            //cancel monster texture reset invoke behavior when set texture immediately
            CancelInvoke("SetMonsterResourceTexture");

            if (!string.IsNullOrEmpty(headTexture))
            {
                SetHeadMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(headTexture));
            }
            else
            {
                // Setting a null texture removes the head overlay entirely.
                SetHeadMaterial(meshRenderer, null);
            }
            if (!string.IsNullOrEmpty(bodyTexture))
            {
                SetBodyMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(bodyTexture));
            }
            else
            {
                SetBodyMaterial(meshRenderer, null);
            }
        }

        public void SetMonsterResourceTexture()
        {
            // Cancelling first means that when several resets were queued, the earliest one to run
            // drops the others. It also makes a direct call safe.
            CancelInvoke("SetMonsterResourceTexture");

            // The key is the name of the controller's current click reaction. For example, a
            // reaction of Health looks up "Health". An empty entry leaves the current texture in
            // place, so a hit overlay can remain.
            if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction[monsterController.ClickReaction().ToString()].body))
            {
                SetBodyMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(MonsterBaseStatus.Reaction[monsterController.ClickReaction().ToString()].body));
            }

            if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction[monsterController.ClickReaction().ToString()].head))
            {
                SetHeadMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(MonsterBaseStatus.Reaction[monsterController.ClickReaction().ToString()].head));
            }
            
            // The controller is notified only after the textures are restored.
            monsterController.ClickAndChangeStatusEvent();
        }
        public void ThunderStatusHitPerformed()
        {
            // Performed must hold at least one entry, because index 0 is read below.
            ThunderStatus thunderStatus = JsonConvert.DeserializeObject<ThunderStatus>(monsterHitData.ThunderStatus);
            monsterController.animator.Play("ElectricShock");

            // The head is passed as null, so any overlay is cleared while the shock body texture
            // shows.
            SetHeadAndBodyTexture(null,thunderStatus.Performed[0].body);
            // Uses the same 0.5 second revert as HurtShow.
            Invoke("SetMonsterResourceTexture", 0.5f);

        }

        public void OnDrag()
        {
            if(MonsterBaseStatus != null)
            {
                if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction["Drag"].body))
                {
                    SetBodyMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(MonsterBaseStatus.Reaction["Drag"].body));
                }
                if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction["Drag"].head))
                {
                    SetHeadMaterial(meshRenderer, Singleton<GameObjectHolder>.Instance.GetMonsterTextureResource(MonsterBaseStatus.Reaction["Drag"].head));
                }
            }
        }

        /// <summary>
        /// 設定怪物的頭部外掛貼圖
        /// </summary>
        /// <param name="renderer">怪物Render</param>
        /// <param name="texture">貼圖</param>
        private void SetHeadMaterial(Renderer renderer, Texture texture)
        {
            // Accessing renderer.material gives this renderer its own material instance, so other
            // monsters that share the material are not changed.
            renderer.material.SetTexture("_OverlayTex", texture);
        }

        /// <summary>
        /// 設定怪物的身體貼圖
        /// </summary>
        /// <param name="renderer">怪物Render</param>
        /// <param name="texture">貼圖</param>
        private void SetBodyMaterial(Renderer renderer, Texture texture)
        {
            renderer.material.SetTexture("_MainTex", texture);
        }



        public void InitializedMonsterTexture()
        {
            // Strips everything from the first '(' onward, so a name like "Slime(Clone)" gives
            // "Slime". A name without '(' is used whole.
            string textPath = string.Format(GameObjectHolder.MONSTER_TEXTURE_PAYCH, gameObject.name.Split('(')[0]);
            
            NoneStatus noneStatus = JsonConvert.DeserializeObject<NoneStatus>(monsterHitData.NoneStatus);
            // Each Reaction enum name is checked. Only names present in this status with a
            // non-empty body or head are preloaded.
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (noneStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(noneStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, noneStatus.Reaction[state].body);
                }
                if (noneStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(noneStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, noneStatus.Reaction[state].head);
                }
            }
            CuttingStatus cuttingStatus = JsonConvert.DeserializeObject<CuttingStatus>(monsterHitData.CuttingStatus);
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (cuttingStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(cuttingStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, cuttingStatus.Reaction[state].body);
                }
                if (cuttingStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(cuttingStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, cuttingStatus.Reaction[state].head);
                }
            }
            // The cutting profile is loaded as a material, not a texture.
            Singleton<GameObjectHolder>.Instance.LoadMonsterMaterialResource(textPath, cuttingStatus.Profile);

            CombustionStatus combustionStatus = JsonConvert.DeserializeObject<CombustionStatus>(monsterHitData.CombustionStatus);
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (combustionStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(combustionStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, combustionStatus.Reaction[state].body);
                }
                if (combustionStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(combustionStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, combustionStatus.Reaction[state].head);
                }
            }
            PoisonStatus poisonStatus = JsonConvert.DeserializeObject<PoisonStatus>(monsterHitData.PoisonStatus);
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (poisonStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(poisonStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, poisonStatus.Reaction[state].body);
                }
                if (poisonStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(poisonStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, poisonStatus.Reaction[state].head);
                }
            }
            CorrosionStatus corrosionStatus = JsonConvert.DeserializeObject<CorrosionStatus>(monsterHitData.CorrosionStatus);
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (corrosionStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(corrosionStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, corrosionStatus.Reaction[state].body);
                }
                if (corrosionStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(corrosionStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, corrosionStatus.Reaction[state].head);
                }
            }
            ThunderStatus thunderStatus = JsonConvert.DeserializeObject<ThunderStatus>(monsterHitData.ThunderStatus);
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                if (thunderStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(thunderStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, thunderStatus.Reaction[state].body);
                }
                if (thunderStatus.Reaction.ContainsKey(state) && !string.IsNullOrEmpty(thunderStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, thunderStatus.Reaction[state].head);
                }
            }
            // The Performed entries are preloaded separately, because ThunderStatusHitPerformed
            // shows Performed[0].body.
            foreach (var performed in thunderStatus.Performed)
            {
                if (!string.IsNullOrEmpty(performed.body)) {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, performed.body);
                }
                if (!string.IsNullOrEmpty(performed.head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, performed.head);
                }
            }

            // Unlike the loops above, there is no ContainsKey check, so every Reaction name must
            // exist in BaseStatus.
            foreach (var state in System.Enum.GetNames(typeof(MonsterController.Reaction)))
            {
                // Reassigned on each pass from the same JSON; the copy from the final pass is the
                // one kept.
                MonsterBaseStatus = JsonConvert.DeserializeObject<BaseStatus>(monsterHitData.BaseStatus);
                if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction[state].body))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, MonsterBaseStatus.Reaction[state].body);
                }
                if (!string.IsNullOrEmpty(MonsterBaseStatus.Reaction[state].head))
                {
                    Singleton<GameObjectHolder>.Instance.LoadMonsterTextureResource(textPath, MonsterBaseStatus.Reaction[state].head);
                }
            }

        }
    }
}
