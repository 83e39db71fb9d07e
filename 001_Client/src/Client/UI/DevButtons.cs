/*
 * Holds the hidden developer panel; Awake deactivates DevButtonsRoot, so the panel starts hidden
 * whenever this object wakes, whatever its saved state.
 */
using Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Client.UI
{
    public class DevButtons : MonoBehaviour
    {
        public GameObject DevButtonsRoot;

        public Image ImageDontReturnMap;
        public Text TextTimeScale;

        private void Awake()
        {
            DevButtonsRoot.SetActive(false);
        }

        private void Update()
        {
        }
        public void OnOpenButtons()
        {
        }
    }
}
