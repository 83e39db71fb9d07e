/*
 * Loads a monster model with its head and body textures through the async loader, parents it under
 * Root in place of any earlier model, and exposes its Animator. IsLoadDone is false while a load
 * runs. The idle methods need a finished load, since they use the state component found on the
 * model.
 */
using HitMonster.Game.Monster;
using EvtaRio.Library;
using UnityEngine;

public class RenderToTextureGroup : BaseUI
{
    public Transform Root;

    public GameObject Model { get; private set; }
    public Animator Animator { get; private set; }

    private MonsterAnimatorOverrideState animatorOverrideController;
    public bool IsLoadDone;
    
    public void PlayIdle1()
    {
        animatorOverrideController.PlayIdle1();
    }

    public void PlayIdle2()
    {
        animatorOverrideController.PlayIdle2();
    }

    public void Load(string modelName, MonsterTextureData pMonsterTextureData, bool blackColor = false, System.Action loadDoneCallback = null)
    {
        // If the loader returns something other than a GameObject, IsLoadDone stays false and the
        // callback is not called.
        IsLoadDone = false;
        MonoBehaviorSingleton<AsyncLoader>.Instance.LoadMonster(modelName, pMonsterTextureData.HeadTextureName, pMonsterTextureData.BodyTextureName, obj =>
        {
            var go = (obj as GameObject);
            if (null != go)
            {
                if (null != Model)
                {
                    // The earlier model is removed at once rather than at the end of the frame, so
                    // only one model sits under Root.
                    Object.DestroyImmediate(Model);
                    Model = null;
                }
                go.transform.SetParent(Root);
                go.transform.position = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(2, 2, 2);
                go.SetActive(true);

                Model = go;
                if (blackColor)
                {
                    // Each renderer gets its own material copy tinted black, including its
                    // specular and rim colours, which gives a silhouette.
                    Renderer[] allRender = Model.GetComponentsInChildren<Renderer>();
                    for (int index = 0; index < allRender.Length; index++)
                    {
                        allRender[index].material = new Material(allRender[index].material);
                        allRender[index].material.color = Color.black;
                        allRender[index].material.SetColor("_SpecularColor", Color.black);
                        allRender[index].material.SetColor("_RimColor", Color.black);
                    }
                }
                Animator = Model.GetComponentInChildren<Animator>();
                animatorOverrideController = Model.GetComponentInChildren<MonsterAnimatorOverrideState>();
                IsLoadDone = true;

                if (null != loadDoneCallback)
                    loadDoneCallback();
            }
        });
    }
}
