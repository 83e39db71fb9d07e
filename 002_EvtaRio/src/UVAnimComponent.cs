/*
 * Slides the renderer's main texture offset steadily with elapsed game time.
 */
using UnityEngine;

public class UVAnimComponent : MonoBehaviour {

    private Renderer rend;
    public Vector2 scrollSpeed;
    
    void Start() {
        rend = GetComponent<Renderer>();
    }

    void Update() {
        // Derived from absolute time, e.g. speed (0.5,0) at 4 seconds gives offset (2,0).
        Vector2 uvOffset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex",uvOffset);
    }
}
