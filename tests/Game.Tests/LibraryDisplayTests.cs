// The library's display and input components on the engine stand-in: display groups, dragging,
// page snapping, shaped buttons, input axes and item lists.
using System;
using System.Collections.Generic;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds objects from Resources prefabs or new GameObjects and calls the components'
	/// methods or moves the pointer directly.
	/// </summary>
	public class LibraryDisplayTests : EngineTest
	{
		/// <summary>
		/// The enum's values index the group's slots: A is 0, F is 1, and (Part)2 lies past the
		/// end.
		/// </summary>
		enum Part { A, F }

		[Fact]
		public void DisplayControllerAndGroup_SwitchTheirObjects()
		{
			// The prefab holds a DisplayController and a GameObjectGroup over the children A, B
			// and C.
			GameObject root = Object.Instantiate(Resources.Load<GameObject>("Prefab/Display"));
			GameObject a = root.transform.Find("A").gameObject, b = root.transform.Find("B").gameObject, c = root.transform.Find("C").gameObject;
			var display = root.GetComponent<DisplayController>();
			display.DeactivateAll();
			Assert.False(a.activeSelf || b.activeSelf || c.activeSelf);
			display.SetActive(1, true);
			// Key 9 has no group and is ignored without an exception.
			display.SetActive(9, true);
			// Leaving group 1 for group 2 turns off what only group 1 holds; showing group 2 then
			// leaves A off and B and C on.
			display.DeactivateMismatch(1, 2);
			display.SetActive(2, true);
			Assert.Equal((false, true, true), (a.activeSelf, b.activeSelf, c.activeSelf));
			// An empty slot in the old group is skipped, and a controller without groups ignores every key.
			display.DeactivateMismatch(3, 1);
			Assert.False(c.activeSelf);
			var empty = new GameObject("Empty").AddComponent<DisplayController>();
			empty.SetActive(1, true);
			empty.DeactivateAll();
			empty.DeactivateMismatch(1, 2);

			var group = root.GetComponent<GameObjectGroup>();
			GameObject forced = group.GetGameObject(Part.F);
			// Once the group has turned F off, switching the object on directly does not show it;
			// only the group's SetActive(F, true) brings it back.
			group.SetActive(Part.F, false);
			forced.SetActive(true);
			Assert.False(forced.activeSelf);
			group.SetActive(Part.F, true);
			group.SetActive(Part.A, true);
			Assert.True(forced.activeSelf && a.activeSelf);
			// SetInteractable reaches the Button under F and clears its enabled flag.
			group.SetInteractable(Part.F, false);
			Assert.False(forced.GetComponentInChildren<Button>().enabled);
			Assert.Throws<IndexOutOfRangeException>(() => group.GetGameObject((Part)2));
		}

		[Fact]
		public void DragController_FollowsThePointerAndRaisesItsEvents()
		{
			var camera = new GameObject("Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			var canvas = new GameObject("Canvas");
			canvas.AddComponent<Canvas>();
			((RectTransform)canvas.transform).sizeDelta = new Vector2(540, 960);
			var item = new GameObject("Item");
			item.transform.SetParent(canvas.transform);
			((RectTransform)item.transform).anchoredPosition3D = new Vector3(10, 20, 5);
			var drag = item.AddComponent<DragController>();
			var events = new List<string>();
			drag.onDown.AddListener(() => events.Add("down"));
			drag.onBeginDrag.AddListener(() => events.Add("begin"));
			drag.onDrag.AddListener(() => events.Add("drag"));
			drag.onEndDrag.AddListener(() => events.Add("end"));
			drag.onUp.AddListener(() => events.Add("up"));

			var pointer = new PointerEventData(null);
			// The pointer moves by (270, -480) on screen between the begin and the drag; the item
			// ends at (10 + 135, 20 - 240, 5), half that delta, with z kept.
			Engine.SetPointer(new Vector3(540, 960, 0), true);
			drag.OnPointerDown(pointer);
			drag.OnBeginDrag(pointer);
			Engine.SetPointer(new Vector3(810, 480, 0), true);
			drag.OnDrag(pointer);
			drag.OnEndDrag(pointer);
			drag.OnPointerUp(pointer);
			Assert.Equal(new Vector3(145, -220, 5), drag.rectTransform.anchoredPosition3D);
			// Every handler fires once, in pointer order.
			Assert.Equal("down begin drag end up", string.Join(" ", events));
		}

		[Fact]
		public void HorizontalScrollSnap_PagesWithButtonsTogglesAndDrags()
		{
			var snap = new GameObject("Pages").AddComponent<HorizontalScrollSnap>();
			ScrollRect scroll = snap.GetComponent<ScrollRect>();
			snap.ToggleRoot = new GameObject("Toggles").transform;
			var images = new Image[3];
			for (int i = 0; i < 3; i++)
			{
				var toggle = new GameObject("Toggle" + i);
				toggle.transform.SetParent(snap.ToggleRoot);
				images[i] = toggle.AddComponent<Image>();
				toggle.AddComponent<Toggle>();
			}
			new GameObject("Label").transform.SetParent(snap.ToggleRoot); // a child that is no toggle
			snap.LastPageButton = new GameObject("Last");
			snap.NextPageButton = new GameObject("Next");
			// The state reads: current page, scroll position, whether Last and Next are shown, and
			// the index of the black toggle image.
			Func<string> state = () => snap.CurrentScreen + " " + scroll.horizontalNormalizedPosition + " " + snap.LastPageButton.activeSelf + " " + snap.NextPageButton.activeSelf + " " + Array.FindIndex(images, im => im.color.Equals(Color.black));

			// Three pages sit at 0, 0.5 and 1; the label child is not counted as a toggle, and the
			// first page hides Last.
			snap.Initial(3);
			Assert.Equal(new[] { 0f, 0.5f, 1f }, snap._positions.ToArray());
			Assert.Equal("0 0 False True 0", state());
			snap.NextPage();
			// Thirty frames give the snap time to reach its target page.
			Engine.Step(30);
			Assert.Equal("1 0.5 True True 1", state());
			snap.OnBeginDrag();
			// While dragging, the position stays where it was put; on release 0.8 is nearer 1 than
			// 0.5, so it snaps to page 2, which hides Next.
			scroll.horizontalNormalizedPosition = 0.8f;
			Engine.Step(5);
			Assert.Equal(0.8f, scroll.horizontalNormalizedPosition);
			snap.OnEndDrag();
			Engine.Step(30);
			Assert.Equal("2 1 True False 2", state());
			// Two LastPage calls before any frame step back from page 2 to page 0.
			snap.LastPage();
			snap.LastPage();
			Engine.Step(30);
			Assert.Equal("0 0 False True 0", state());
		}

		[Fact]
		public void NonRectButton_AcceptsOnlyOpaquePixels()
		{
			GameObject button = Object.Instantiate(Resources.Load<GameObject>("Prefab/ShapedButton"));
			Engine.Step(1);
			var filter = button.GetComponent<NonRectButton>();
			// The assertions require the prefab's image to be opaque at x -50 and clear at x 50,
			// so only the left point counts as a hit.
			Assert.True(filter.IsRaycastLocationValid(new Vector2(-50, 0), null));
			Assert.False(filter.IsRaycastLocationValid(new Vector2(50, 0), null));
		}

		[Fact]
		public void GeneralInput_ReadsAxesAndKeysForTheFirstController()
		{
			var input = new GeneralInput();
			Engine.SetKey(KeyCode.RightArrow, true);
			Engine.SetKey(KeyCode.DownArrow, true);
			Engine.SetPointer(Vector3.zero, true);
			// Controller 0 reads the arrows as +1 right and -1 down; controller 1 reads 0 and
			// false.
			Assert.Equal((1f, -1f, 0f), (input.GetAxis(AxisType.HORIZONTAL, 0), input.GetAxis(AxisType.VERTICAL, 0), input.GetAxis(AxisType.HORIZONTAL, 1)));
			// GetKeyDown holds in the same frame the pointer is pressed.
			Assert.Equal((true, true, false), (input.GetKey(KeyCode.Mouse0, 0), input.GetKeyDown(KeyCode.Mouse0, 0), input.GetKey(KeyCode.Mouse0, 1)));
			Engine.Step(1);
			Engine.SetPointer(Vector3.zero, false);
			// After one frame and a release, GetKeyUp is true and GetKey false.
			Assert.Equal((true, false), (input.GetKeyUp(KeyCode.Mouse0, 0), input.GetKey(KeyCode.Mouse0, 0)));
		}

		/// <summary>
		/// Logs every notification with its index and data, so the assertions can show which items
		/// were told.
		/// </summary>
		class Item : IItemListUIObject
		{
			public readonly List<string> Log = new List<string>();
			public int Index { get; set; }
			public Action<int> OnSelected { get; set; }
			public void OnAdd(int pIndex) { Log.Add("add" + pIndex); }
			public void OnRemove(int pIndex) { Log.Add("remove" + pIndex); }
			public void OnChanged(int pIndex, object pItemData) { Log.Add("change" + pIndex + pItemData); }
		}

		class ItemList : ItemListUIManager<Item>
		{
			public int Selected = -1;
			protected override void OnSelectedItem(int index) { Selected = index; }
		}

		[Fact]
		public void ItemListUIManager_NotifiesRenumbersAndSelects()
		{
			var list = new GameObject("List").AddComponent<ItemList>();
			Item a = new Item(), b = new Item(), c = new Item();
			// An add reaches only the items already in the list, not the new one: a hears add1 and
			// add2, b add2, c nothing.
			list.Add(a);
			list.Add(b);
			list.Add(c);
			// RemoveAt(1) tells every item then listed, b included, and renumbers c from 2 to 1;
			// Changed(1, "x") then reaches a and c.
			list.RemoveAt(1);
			list.Changed(1, "x");
			Assert.Equal((0, 1), (a.Index, c.Index));
			Assert.Same(c, list.GetItem(1));
			// The manager sets c's OnSelected, which passes the new index 1 to OnSelectedItem.
			c.OnSelected(c.Index);
			Assert.Equal(1, list.Selected);
			// RemoveAllItem tells each item only its own index, remove0 for a and remove1 for c,
			// and leaves the list empty.
			list.RemoveAllItem();
			Assert.Equal("add1 add2 remove1 change1x remove0", string.Join(" ", a.Log));
			Assert.Equal("add2 remove1", string.Join(" ", b.Log));
			Assert.Equal("remove1 change1x remove1", string.Join(" ", c.Log));
			Assert.Throws<ArgumentOutOfRangeException>(() => list.GetItem(0));
		}
	}
}
