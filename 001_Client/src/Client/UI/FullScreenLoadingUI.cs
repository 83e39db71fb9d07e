/*
 * Full-screen loading overlay that shows progress as a percentage label and a fill bar.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class FullScreenLoadingUI : BaseUI
    {
        public const string PREFAB_NAME = "FullScreenLoadingUI";

        [SerializeField]
        private Text LoadingProgress;

        [SerializeField]
        private Image LoadingBar;

        public void DoInitialization()
        {
            SetLoadingProgress(0);
            // Moving the overlay to the last sibling draws it above its siblings.
            transform.SetAsLastSibling();
        }

        public void SetLoadingProgress(float pProgress)
        {
            // pProgress is a 0–1 fraction; for example, 0.5 shows "50%" and fills half the bar.
            LoadingProgress.text = (100 * pProgress).ToInt().ToString() + "%";
            LoadingBar.fillAmount = pProgress;
        }
    }
}
