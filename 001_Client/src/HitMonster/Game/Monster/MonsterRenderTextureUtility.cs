/*
 * Gets the "RenderToTextureGroup" UI from UIManager and returns its RenderToTextureGroup
 * component.
 */
using EvtaRio.Library;
using UnityEngine;

namespace HitMonster.Game.Monster
{
    public class MonsterRenderTextureUtility
    {
        public static RenderToTextureGroup CreateRenderTextureGroup()
        {
            BaseUI targetUI = UIManager.GetTransformUI("RenderToTextureGroup", null);
            RenderToTextureGroup textureGroup = targetUI.gameObject.GetComponent<RenderToTextureGroup>();
            // Detaches the group to the scene root so it no longer follows the UI hierarchy.
            textureGroup.transform.parent = null;
            return textureGroup;
        }
    }


}
