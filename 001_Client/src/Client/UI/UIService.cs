/*
 * Static helpers that open the shared confirm dialog with localized text and click sounds, and
 * open the shop menu of the active scene's HUD. The confirm helpers wrap the caller's callback so
 * the click sound plays first and a null callback is skipped. ShowShopMenu() finds the HUD by
 * scene name, takes its ShopMenu and passes it, with a close-all-UI step, to the two-argument
 * overload. That overload refuses when controls are locked or in-app purchasing is not
 * initialized.
 */
using System;
using Client.IAP;
using Client.Models;
using HitMonster.Game;
using HitMonster.Game.Monster;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Client.UI
{
    public class UIService
    {
        /// <summary>
        /// Looks up the localized text for the ID, then uses the string overload so both paths
        /// share one dialog setup.
        /// </summary>
        public static void ShowConfirmUI(int pContentID, Action<object> pConfirmCallback = null)
        {
            string content = LocalizationManager.Instance.GetLocalizedString(pContentID);
            ShowConfirmUI(content, pConfirmCallback);
        }

        public static void ShowConfirmUI(string pContent, Action<object> pConfirmCallback = null)
        {
            string OK = LocalizationManager.Instance.GetLocalizedString(40503);
            // A single-button dialog labelled with localized text 40503 and no cancel callback.
            UIManager.ShowConfirmUI(ConfirmUI.UIType.OK, pContent, null, delegate (object pParameter)
            {
                AudioController.Instance.PlaySound(AudioName.click_01.ToString());

                if (pConfirmCallback != null)
                {
                    pConfirmCallback.Invoke(pParameter);
                }
            }, OK, null, null);
        }

        public static void ShowYesNoUI(int pContentID, Action<object> pConfirmCallback)
        {
            string content = LocalizationManager.Instance.GetLocalizedString(pContentID);
            string yes = LocalizationManager.Instance.GetLocalizedString(40500);
            string no = LocalizationManager.Instance.GetLocalizedString(40501);
            // Buttons use localized texts 40500 and 40501; choosing no only plays click_02.
            UIManager.ShowConfirmUI(ConfirmUI.UIType.YESNO, content, null, delegate (object pParameter)
            {
                AudioController.Instance.PlaySound(AudioName.click_01.ToString());
                if (pConfirmCallback != null)
                {
                    pConfirmCallback.Invoke(pParameter);
                }
            }, yes, delegate (object pParameter)
            {
                AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            }, no);
        }

        public static void ShowShopMenu(ShopMenu pShopMenu, Action pCloseAllUIProcessor)
        {
            // While controls are locked, the request is dropped without sound or message.
            if ( Singleton<GameData>.Instance.LockControll )
            {
                return ;
            }

            if (!IAPHandler.Purchase.IsInitialized())
            {
                Debug.LogError(IAPHandler.Purchase + " is not initialized!");
                return;
            }

            // Other HUD panels are closed before the shop's visibility changes.
            if (pCloseAllUIProcessor != null)
            {
                pCloseAllUIProcessor.Invoke();
            }

            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // Toggles visibility, but Initial runs either way, so a click that hides the menu
            // still resets it.
            pShopMenu.gameObject.SetActive(!pShopMenu.gameObject.activeSelf);
            pShopMenu.Initial(true);
        }

        public static void ShowShopMenu()
        {
            ShopMenu shopMenu = GetShopMenu();

            // GetShopMenu returns null when the HUD is neither a MapHUD nor a GameHUD, and the
            // request ends quietly.
            if (shopMenu == null)
            {
                return;
            }

            ShowShopMenu(shopMenu, CloseAllUI);
        }

        private static void CloseAllUI()
        {
            BaseUI hud = GetHUD();

            if (hud != null)
            {
                // MapHUD and GameHUD have separate CloseAllUI methods, so the call is chosen by
                // concrete type.
                if (hud is MapHUD)
                {
                    (hud as MapHUD).CloseAllUI();
                }
                else if (hud is GameHUD)
                {
                    (hud as GameHUD).CloseAllUI();
                }
            }
        }

        private static ShopMenu GetShopMenu()
        {
            BaseUI hud = GetHUD();

            if (hud != null)
            {
                if (hud is MapHUD)
                {
                    return (hud as MapHUD).ShopMenu;
                }
                else if (hud is GameHUD)
                {
                    return (hud as GameHUD).ShopMenu;
                }
            }
            return null;
        }

        /// <summary>
        /// Any scene other than Map or GamePlay throws NotImplementedException. ShowShopMenu() from
        /// such a scene therefore throws rather than returning.
        /// </summary>
        private static BaseUI GetHUD()
        {
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.name == "Map")
            {
                // The as cast yields null if the UI registered under this name is not a MapHUD,
                // and callers then treat it as no HUD.
                return UIManager.GetUI("MapHUD") as MapHUD;
            }
            if (currentScene.name == "GamePlay")
            {
                return UIManager.GetUI("GameHUD_new") as GameHUD;
            }
            throw new NotImplementedException("No matched HUD! Current scene: " + currentScene);
        }
    }
}
