/*
 * An item view kept by ItemListUIManager: its Index is its list position, OnSelected reports its
 * selection by index, and the On methods tell it about additions, removals and data changes.
 */
using System;

namespace EvtaRio.Library
{
	public interface IItemListUIObject
	{
		int Index { get; set; }
		Action<int> OnSelected { get; set; }

		void OnAdd(int pIndex);
		void OnRemove(int pIndex);
		void OnChanged(int pIndex, object pItemData);
	}
}
