/*
 * Creates, shows and hides screens. A screen is the view prefab Resources/Prefab/UI/<name>: GetUI
 * spawns it once per name under the canvas of its CanvasTarget and returns that same screen until
 * it is destroyed, while GetTransformUI spawns a new copy under any parent on every call. Each
 * canvas is created on first use in the active scene (from the prefab Prefab/UI/<target>Canvas
 * when there is one) and goes with that scene, so a scene that is loaded again gets new screens.
 * Screens shown through ShowUI count as opened until hidden. Icons are sprites under
 * Resources/Icon/.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
	public static class UIManager
	{
		public enum CanvasTarget
		{
			Main,
			World,
			NGUICamera,
		}

		public const string ICON_COIN = "Coin";
		public const string ICON_DIAMOND = "Diamond";

		private const string UI_PATH = "Prefab/UI/";
		private const string ICON_PATH = "Icon/";
		private const string CONFIRM_UI = "ConfirmUI";
		private const string TIPS_UI = "TipsUI";

		private static Dictionary<CanvasTarget, GameObject> canvasSet = new Dictionary<CanvasTarget, GameObject>();
		private static Dictionary<string, BaseUI> uiSet = new Dictionary<string, BaseUI>();
		private static Dictionary<string, GameObject> prefabSet = new Dictionary<string, GameObject>();
		private static List<BaseUI> openedUIs = new List<BaseUI>();

		public static RectTransform MainCanvasTransform
		{
			get { return GetCanvas(CanvasTarget.Main).transform as RectTransform; }
		}

		/// <summary>
		/// Loads the dialog prefabs ahead of their first use; the loaded prefabs outlive scene loads.
		/// </summary>
		public static void Preload()
		{
			LoadPrefab(CONFIRM_UI);
			LoadPrefab(TIPS_UI);
		}

		/// <summary>
		/// The target only places a screen when it is created: a later call with another target
		/// returns the existing screen where it is.
		/// </summary>
		public static BaseUI GetUI(string pName, CanvasTarget pTarget = CanvasTarget.Main)
		{
			BaseUI ui;
			if (!uiSet.TryGetValue(pName, out ui) || ui == null)
			{
				ui = GetTransformUI(pName, GetCanvas(pTarget).transform);
				uiSet[pName] = ui;
			}
			return ui;
		}

		public static BaseUI GetTransformUI(string pName, Transform pParent)
		{
			GameObject gobj = GameObjectSpawner.Spawn(LoadPrefab(pName), pParent);
			return gobj.GetComponent<BaseUI>();
		}

		public static void ShowUI(BaseUI pUI)
		{
			pUI.gameObject.SetActive(true);
			if (!openedUIs.Contains(pUI))
			{
				openedUIs.Add(pUI);
			}
		}

		public static void HideUI(BaseUI pUI)
		{
			pUI.gameObject.SetActive(false);
			openedUIs.Remove(pUI);
		}

		/// <summary>
		/// Does nothing when no screen of that name exists.
		/// </summary>
		public static void HideUI(string pName)
		{
			BaseUI ui;
			if (uiSet.TryGetValue(pName, out ui) && ui != null)
			{
				HideUI(ui);
			}
		}

		/// <summary>
		/// True while a screen shown through ShowUI (a dialog, a tip) is still active.
		/// </summary>
		public static bool HasUIOpened()
		{
			openedUIs.RemoveAll(ui => ui == null || !ui.gameObject.activeSelf);
			return openedUIs.Count > 0;
		}

		public static void ShowConfirmUI(ConfirmUI.UIType pType, string pText, object pParam, Action<object> pOnConfirmBtnCallback, Action<object> pOnCancelBtnCallback)
		{
			ConfirmUI confirmUI = GetUI(CONFIRM_UI) as ConfirmUI;
			confirmUI.SetUI(pType, pText, pParam, pOnConfirmBtnCallback, pOnCancelBtnCallback);
			ShowUI(confirmUI);
		}

		public static void ShowConfirmUI(ConfirmUI.UIType pType, string pText, object pParam, Action<object> pOnConfirmBtnCallback, string pConfirmBtnText, Action<object> pOnCancelBtnCallback, string pCancelBtnText)
		{
			ConfirmUI confirmUI = GetUI(CONFIRM_UI) as ConfirmUI;
			confirmUI.SetUI(pType, pText, pParam, pOnConfirmBtnCallback, pConfirmBtnText, pOnCancelBtnCallback, pCancelBtnText);
			ShowUI(confirmUI);
		}

		public static void HideConfirmUI()
		{
			HideUI(CONFIRM_UI);
		}

		public static void ShowTipsUI(TipsUI.UIType pType, string pText, float pAutoDestroyTime)
		{
			TipsUI tipsUI = GetUI(TIPS_UI) as TipsUI;
			tipsUI.SetUI(pType, pText, pAutoDestroyTime);
			ShowUI(tipsUI);
		}

		public static Sprite GetIcon(string pName)
		{
			return Resources.Load<Sprite>(ICON_PATH + pName);
		}

		public static Sprite GetUIIcon(string pName)
		{
			return GetIcon("UI/" + pName);
		}

		public static Sprite GetWeaponUIIcon(string pName)
		{
			return GetIcon("Weapon/" + pName);
		}

		public static Sprite GetMonsterUIIcon(string pName)
		{
			return GetIcon("Monster/" + pName);
		}

		public static Sprite GetShopUIIcon(string pName)
		{
			return GetIcon("Shop/" + pName);
		}

		private static GameObject GetCanvas(CanvasTarget pTarget)
		{
			GameObject canvas;
			if (!canvasSet.TryGetValue(pTarget, out canvas) || canvas == null)
			{
				string name = pTarget + "Canvas";
				GameObject prefab = Resources.Load<GameObject>(UI_PATH + name);
				if (prefab != null)
				{
					canvas = GameObject.Instantiate(prefab);
				}
				else
				{
					canvas = new GameObject(name);
					canvas.AddComponent<Canvas>();
				}
				canvas.name = name;
				canvasSet[pTarget] = canvas;
			}
			return canvas;
		}

		private static GameObject LoadPrefab(string pName)
		{
			GameObject prefab;
			if (!prefabSet.TryGetValue(pName, out prefab) || prefab == null)
			{
				prefab = GameObjectSpawner.SpawnPrefabFromResource(UI_PATH + pName);
				prefabSet[pName] = prefab;
			}
			return prefab;
		}
	}
}
