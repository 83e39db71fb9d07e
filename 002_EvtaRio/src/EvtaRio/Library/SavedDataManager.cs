/*
 * Keeps the save slots by slot name. CreateSavedData opens a slot, closing the file of an earlier
 * slot of that name; the other calls name a slot that must already exist. GetOrCreateData loads the slot and returns the key's value, or
 * when the key is absent builds one with the given delegate and saves it first. SetData stores
 * the value and saves the slot.
 */
using System;
using System.Collections.Generic;

namespace EvtaRio.Library
{
	public class SavedDataManager
	{
		public delegate object CreateDelegate();

		private Dictionary<string, SavedData> savedDataSet = new Dictionary<string, SavedData>();

		public void CreateSavedData(string pFolder, string pSlot)
		{
			SavedData savedData;
			if (savedDataSet.TryGetValue(pSlot, out savedData))
			{
				savedData.Close();
			}
			savedDataSet[pSlot] = new SavedData(pFolder, pSlot);
		}

		public void GetOrCreateData<T>(string pSlot, string pKey, CreateDelegate pCreateDelegate, Action<T> pDoneCallback)
		{
			SavedData savedData = savedDataSet[pSlot];
			savedData.Load(() =>
			{
				T data = savedData.GetData<T>(pKey);
				if (data != null)
				{
					pDoneCallback(data);
					return;
				}

				data = (T)pCreateDelegate();
				savedData.SetData(pKey, data);
				savedData.Save(() => pDoneCallback(data));
			});
		}

		public void SetData(string pSlot, string pKey, object pData, Action pDoneCallback)
		{
			SavedData savedData = savedDataSet[pSlot];
			savedData.SetData(pKey, pData);
			savedData.Save(pDoneCallback);
		}
	}
}
