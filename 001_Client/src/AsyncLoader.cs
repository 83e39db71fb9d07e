/*
 * Loads scenes and builds a monster model for render-to-texture display, each as a coroutine on
 * one MonoBehaviour instance. Load2Scene replaces the open scenes with a first scene and can add a
 * second one additively, waiting for each to report loaded. LoadMonster builds a monster under a
 * scaled root, strips it down to an inactive display object and passes the root to the caller's
 * callback. Each public method stops its own previous coroutine before starting a new one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using EvtaRio.Library;
using HitMonster.Game.Monster;

public class AsyncLoader : MonoBehaviorSingleton<AsyncLoader>
{
    private Coroutine load2SceneCoroutine;
    private Coroutine loadMonsterCoroutine;
    /// <summary>
    /// Root of a monster still being built. It is set once the root exists and cleared just before
    /// the callback, so a later LoadMonster destroys only an unfinished root, not one already
    /// handed to a caller.
    /// </summary>
    private GameObject loadingMonsterRoot;

    public void Load2Scene(string sceneName1, string sceneName2)
    {
        if (null != load2SceneCoroutine)
            StopCoroutine(load2SceneCoroutine);
        load2SceneCoroutine = StartCoroutine(OnLoad2Scene(sceneName1, sceneName2));
    }

    private IEnumerator OnLoad2Scene(string sceneName1, string sceneName2)
    {
        // In single mode LoadScene replaces the open scenes, and the scene finishes loading on a
        // later frame, so isLoaded is polled at the end of each frame.
        SceneManager.LoadScene(sceneName1);
        Scene scene = SceneManager.GetSceneByName(sceneName1);

        while (!scene.isLoaded)
        {
            yield return new WaitForEndOfFrame();
        }

        // A null or empty second name skips the additive step and leaves only the first scene.
        if (!string.IsNullOrEmpty(sceneName2))
        {
            SceneManager.LoadScene(sceneName2, LoadSceneMode.Additive);
            scene = SceneManager.GetSceneByName(sceneName2);

            while (!scene.isLoaded)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public void LoadMonster(string modelName, string headTextureName, string bodyTextureName, System.Action<object> loadedCallback)
    {
        if (null != loadMonsterCoroutine)
        {
            StopCoroutine(loadMonsterCoroutine);
            Destroy(loadingMonsterRoot);
        }

        loadMonsterCoroutine = StartCoroutine(OnLoadMonster(modelName, headTextureName, bodyTextureName, loadedCallback));
    }

    private IEnumerator OnLoadMonster(string modelName, string headTextureName, string bodyTextureName, System.Action<object> loadedCallback)
    {
        string MonsterRootPath = "Prefab/Monsters/Monster";
        GameObject go = GameObjectSpawner.SpawnPrefabFromResource(MonsterRootPath);
        yield return new WaitForEndOfFrame();
        // The root has no parent and sits at the origin with scale 2 on each axis. The model is
        // parented to it at local origin and unit scale, so the model inherits that doubled size.
        GameObject root = GameObjectSpawner.Spawn(go,null, Vector3.zero, new Vector3(2, 2, 2));
        loadingMonsterRoot = root;
        yield return new WaitForEndOfFrame();
        go = null;
        string MonsterPath = "Prefab/Monsters/" + modelName;
        go = GameObjectSpawner.SpawnPrefabFromResource(MonsterPath);
        yield return new WaitForEndOfFrame();
        GameObject prefab = GameObjectSpawner.Spawn(go, root.transform);
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localScale = Vector3.one;
        yield return new WaitForEndOfFrame();
        go = null;

        ChangeLayersRecursively(root.transform, "RenderToTexture");
        yield return new WaitForEndOfFrame();
        System.GC.Collect();
        yield return new WaitForEndOfFrame();
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();

        // Children named Behaviours and PuppetMaster are searched for anywhere under the root and
        // deactivated when found; a missing one is skipped.
        GameObject obj = ObjectUtil.FindGameObjectDepthChild(root, "Behaviours");
        if( null != obj )
        {
            obj.SetActive(false);
        }
        yield return new WaitForEndOfFrame();

        obj = ObjectUtil.FindGameObjectDepthChild(root, "PuppetMaster");
        if (null != obj)
        {
            obj.SetActive(false);
        }
        yield return new WaitForEndOfFrame();

        root.SetActive(false);

        // Both textures go onto the first SkinnedMeshRenderer found. Renderer.material gives that
        // renderer its own material instance, so the shared material asset is left unchanged.
        SkinnedMeshRenderer meshRenderer = root.GetComponentInChildren<SkinnedMeshRenderer>();
        yield return new WaitForEndOfFrame();
        Texture texture = Resources.Load(headTextureName) as Texture;
        SetHeadMaterial(meshRenderer, texture);
        yield return new WaitForEndOfFrame();
        texture = Resources.Load(bodyTextureName) as Texture;
        SetBodyMaterial(meshRenderer, texture);
        yield return new WaitForEndOfFrame();

        MonsterController mc = root.GetComponentInChildren<MonsterController>();
        mc.Agent.gameObject.transform.localPosition = Vector3.zero;
        mc.monsterAnimatorOverrideState.EnableTalk = false;
        mc.Agent.enabled = false;
        mc.enabled = false;
        yield return new WaitForEndOfFrame();
        loadingMonsterRoot = null;
        loadedCallback(root);
    }

    private void ChangeLayersRecursively(Transform trans, string name)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(name);

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }

    private void SetHeadMaterial(Renderer renderer, Texture texture)
    {
        // The head texture goes into _OverlayTex and the body texture into _MainTex, so the shader
        // must declare both properties.
        renderer.material.SetTexture("_OverlayTex", texture);
    }

    private void SetBodyMaterial(Renderer renderer, Texture texture)
    {
        renderer.material.SetTexture("_MainTex", texture);
    }
}
