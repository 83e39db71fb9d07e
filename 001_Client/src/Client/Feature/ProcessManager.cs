/*
 * Drives the client's startup flow with a state machine keyed by State. Awake registers
 * StartupState and StartGameplayState under their values and loads English text from the
 * LocalizedText resource. StartupState switches to START_GAMEPLAY when it finishes.
 */
using UnityEngine;
using EvtaRio.Library;
using JALVEDOR.Library;
using Client.Game;
using Client.Models;
using Client.SocialPlatform;
using Client.Advertisements;
using Client.UI;
using Client.Models.GameSettingData;
using Client.Event;
using Client.IAP;
using Client.Network;
using Client.Report;
using HitMonster.Feature;

namespace Client.Feature
{
    public class ProcessManager : EvtaRio.Library.ProcessBaseManager<ProcessManager.State>
    {
        protected override void Awake()
        {
            this.stateMachine.AddState(ProcessManager.State.STARTUP, new StartupState(this));
            this.stateMachine.AddState(ProcessManager.State.START_GAMEPLAY, new StartGameplayState(this));

            LocalizationManager.Instance.LoadLocalizedText("LocalizedText", Language.English);
        }

        public enum State
        {
            STARTUP,
            START_GAMEPLAY
        }
    }
}
