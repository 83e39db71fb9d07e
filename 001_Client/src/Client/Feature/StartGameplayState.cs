/*
 * Waits for the logo animation before moving on. Each OnProcess call looks up the LogoUI object,
 * and once its Animator's base-layer normalized time reaches 1 (one full play), it runs
 * GameSceneChecker initialization and loads the LogIn scene.
 */
using UnityEngine;
using EvtaRio.Library;
using Client.Game;

namespace Client.Feature
{
    public class StartGameplayState : FeatureBaseState
    {
        public StartGameplayState(ProcessManager pProcessManager) : base(pProcessManager)
        {
        }

        public override void OnEnter()
        {

        }

        public override void OnProcess()
        {
            base.OnProcess();

            GameObject logo = GameObject.Find("LogoUI");

            if(logo!=null)
            {
                Animator origanim = logo.GetComponent<Animator>();

                if(origanim.GetCurrentAnimatorStateInfo(0).normalizedTime>=1)
                {
                    GameSceneChecker.DoInitialization();
                    SceneLoader.Instance.LoadScene("LogIn");
                }
            }
        }
    }
}
