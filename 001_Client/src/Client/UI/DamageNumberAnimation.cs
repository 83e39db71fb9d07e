/*
 * Shows one floating damage label. Awake scales it to zero so nothing is visible before
 * ShowDamage. ShowDamage anchors it to the current monster's TalkAnchor and shows the background
 * only on critical hits. It colors the text from an HTML color string in config, plays the
 * matching animation and adds a RootMotion.Demos.Destructor component.
 */
using Client.Models.GameSettingData;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class DamageNumberAnimation : MonoBehaviour
    {
        [SerializeField]
        private Text Text;

        [SerializeField]
        private CanvasGroup canvasGroup;

        [SerializeField]
        private Image criticalStrikeBackground;

        [SerializeField]
        private Animator animator;

        private void Awake()
        {
            gameObject.GetComponent<RectTransform>().localScale = UnityEngine.Vector3.zero;
        }

        public void ShowDamage(int pValue, bool CriticalStrike = false)
        {
            gameObject.GetComponent<PersistentAlignAnchor>().SetAnchor(Singleton<GamePlayData>.Instance.monsterController.TalkAnchor);

            criticalStrikeBackground.gameObject.SetActive(CriticalStrike);

            Color addColor;
            if (CriticalStrike)
            {
                // Critical and normal hits read separate config entries; each Setting must be a
                // string that ColorUtility.TryParseHtmlString accepts, such as #FF0000.
                ColorUtility.TryParseHtmlString(GameSettingDataManager.GetData<ConfigData>(ConfigType.Critical_Strike_Color.ToString()).Setting, out addColor);
                Text.color = addColor;
                animator.Play("CriticalStrike");
            }
            else
            {
                ColorUtility.TryParseHtmlString(GameSettingDataManager.GetData<ConfigData>(ConfigType.Critical_Strike_def_Color.ToString()).Setting, out addColor);
                Text.color = addColor;
                animator.Play("NotCriticalStrike");
            }

            gameObject.AddComponent<RootMotion.Demos.Destructor>();
        }
    }
}
