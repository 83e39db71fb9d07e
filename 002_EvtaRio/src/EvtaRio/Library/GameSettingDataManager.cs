/*
 * Loads settings tables from JSON files into one string-keyed dictionary per data type and serves
 * lookups by type and id. Load clears everything, then for each type and file pair builds
 * AddGameSettingDataToContainer<T> by reflection, reads the file through TextLoader and stores the
 * table under typeof(T). Lookups throw if Load has not run, if the type was not listed or if the
 * id is absent, and the last error names the file.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


namespace EvtaRio.Library
{
    public class GameSettingDataDictionary<T> : Dictionary<string, T>
    {
        /// <summary>
        /// Kept only to name the source file in the missing-id error.
        /// </summary>
        string fileName;

        public void DoInitialization(string pFileName)
        {
            fileName = pFileName;
        }

        public T GetData(string pId)
        {
            if (!ContainsKey(pId))
            {
                throw new KeyNotFoundException(string.Format("Can't find id '{0}' in file {1}", pId, this.fileName));
            }
            return this[pId];
        }
    }

    public class GameSettingDataManager
    {
        private static Dictionary<System.Type, System.Object> DataTypeDictionarySet
            = new Dictionary<System.Type, System.Object>();

        public static void Load(Dictionary<System.Type, string> pGenericArgumentsContainer)
        {
            DataTypeDictionarySet.Clear();
            foreach (KeyValuePair<System.Type, string> pair in pGenericArgumentsContainer)
            {
                // The method is found by its name string, so renaming it makes GetMethod return
                // null and Load fail; exceptions raised inside Invoke arrive wrapped in
                // TargetInvocationException.
                MethodInfo methodInfo = typeof(GameSettingDataManager).GetMethod("AddGameSettingDataToContainer", BindingFlags.Static | BindingFlags.NonPublic);
                MethodInfo genericMethodInfo = methodInfo.MakeGenericMethod(pair.Key);
                genericMethodInfo.Invoke(null, new object[] { pair.Value });
            }
        }

        private static void AddGameSettingDataToContainer<T>(string pFileName)
        {
            GameSettingDataDictionary<T> data = TextLoader.LoadJsonFile<GameSettingDataDictionary<T>>(pFileName);
            data.DoInitialization(pFileName);
            DataTypeDictionarySet.Add(typeof(T), data);
        }

        public static T GetData<T>(string pId)
        {
            GameSettingDataDictionary<T> container = GetDataDictionary<T>();
            return container.GetData(pId);
        }

        public static GameSettingDataDictionary<T> GetDataDictionary<T>()
        {
            if (DataTypeDictionarySet.Count == 0)
            {
                throw new System.Exception("The set size is zero. Maybe you should call 'GameSettingDataManager.Load' first.");
            }
            System.Type dataType = typeof(T);
            if (!DataTypeDictionarySet.ContainsKey(dataType))
            {
                throw new KeyNotFoundException(string.Format("Can't find key '{0}' in container", dataType));
            }
            // The cast cannot fail, because tables are only stored under their own element type.
            return (GameSettingDataDictionary<T>)DataTypeDictionarySet[dataType];
        }
    }
}
