/*
 * Declares a UI screen type that carries a prefab name constant and has empty Start and Update
 * hooks.
 */
using Client.Event;
using Client.Models;
using EvtaRio.Library;
using UnityEngine;

namespace Client.UI
{
    public class BarbecueRackControllerUI : BaseUI
    {
        public const string PREFAB_NAME = "BarbecueRackControllerUI";

        void Start()
        {
        }

        void Update()
        {
        }
    }
}
