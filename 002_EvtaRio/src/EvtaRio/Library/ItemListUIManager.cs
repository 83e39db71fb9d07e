/*
 * Keeps an ordered list of item views and tells every item about additions, removals and data
 * changes. After each add or remove it renumbers Index so that Index always equals list position.
 * Each added item's selection callback is routed to OnSelectedItem, which subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EvtaRio.Library;

namespace EvtaRio.Library
{
    public class ItemListUIManager<T> : MonoBehaviour where T : IItemListUIObject
    {
        protected List<T> listItems = new List<T>();

        #region Public Method
        public void Add(T item)
        {
            // Existing items receive the current count, which is the index the new item will take.
            // The new item itself is not notified.
            foreach (T tmpItem in listItems)
            {
                tmpItem.OnAdd(listItems.Count);
            }
            item.OnSelected = OnSelectedItem;
            listItems.Add(item);

            ResetIndex();
        }
        public void RemoveAt(int index)
        {
            // Every item, including the one being removed, is told before removal. An invalid
            // index throws at RemoveAt only after these notifications have run.
            foreach (T tmpItem in listItems)
            {
                tmpItem.OnRemove(index);
            }
            listItems.RemoveAt(index);

            ResetIndex();
        }
        /// <summary>
        /// This only broadcasts; the list is not checked or modified.
        /// </summary>
        public void Changed(int index, object itemData)
        {
            foreach (T tmpItem in listItems)
            {
                tmpItem.OnChanged(index, itemData);
            }
        }

        public T GetItem(int pIndex)
        {
            return listItems[pIndex];
        }

        public void RemoveAllItem()
        {
            // Each item receives its own position. No renumbering follows because the list is then
            // emptied.
            for (int i = 0; i < listItems.Count; i++)            
                listItems[i].OnRemove(i);
            

            listItems.Clear();
        }
        #endregion

        #region Event
        protected virtual void OnSelectedItem(int index) { }
        #endregion

        #region Private Method
        private void ResetIndex()
        {
            // refresh index
            for (int i = 0; i < listItems.Count; i++)
            {
                T item = listItems[i];
                item.Index = i;
            }
        }
        #endregion
    }
}
