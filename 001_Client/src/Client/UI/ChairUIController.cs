/*
 * Holds the electric chair used by this UI; StartHurt makes the chair's damage effect visible by
 * activating its Damage object.
 */
using Client.Models;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class ChairUIController : BaseUI
    {
        public const string PREFAB_NAME = "ChairUIController";
        public ElectricChair electricChair;

        public ChairUIController()
        {

        }

        public void OnLockMonster()
        {

        }

        public void StartHurt()
        {

            electricChair.Damage.gameObject.SetActive(true);
        }
    }
}
