// The library's data jobs: events, settings tables, localization, JSON converters, saves, the
// wallet and bounded values, cryptography.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using EvtaRio.Library;
using EvtaRio.Library.Cryptography;
using Newtonsoft.Json;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Every test here runs after EngineTest has reset the engine and set GAME_DATA_PATH to a new
	/// folder, so the files the save test reads back lie under DataPath.
	/// </summary>
	public class LibraryDataTests : EngineTest
	{
		enum TestEvent { Hit = 9001 }

		/// <summary>
		/// ID is the key that the settings tables and the built-in JSON lists index rows by; Name
		/// and Cost are the values the tests read back.
		/// </summary>
		[Serializable]
		public class Row
		{
			public string ID;
			public string Name;
			public int Cost;
		}

		/// <summary>
		/// Each attribute picks the converter that reads and writes the field as one JSON string,
		/// not as a JSON array or object, as the test input shows.
		/// </summary>
		public class Packed
		{
			[JsonConverter(typeof(CustomIntArrayConverter))] public int[] Ints;
			[JsonConverter(typeof(CustomStringArrayConverter))] public string[] Names;
			[JsonConverter(typeof(CustomStringDictionaryConverter))] public Dictionary<string, int> Costs;
			[JsonConverter(typeof(CustomStringProbabilityConverter))] public List<ProbabilityItem> Drops;
		}

		[Fact]
		public void EventCenter_DeliversPayloadToListenersUntilRemoved()
		{
			var got = new List<string>();
			Action<EventData> listener = pData => got.Add(((Notification<string, int>)pData).Parameter1 + ((Notification<string, int>)pData).Parameter2);
			EventCenter.AddListener(TestEvent.Hit, listener);
			// Added twice, yet the expected single "hit3" shows one Notify delivers once, and a
			// single RemoveListener then stops delivery entirely.
			EventCenter.AddListener(TestEvent.Hit, listener);
			EventCenter.Notify(TestEvent.Hit, new Notification<string, int>("hit", 3));
			EventCenter.RemoveListener(TestEvent.Hit, listener);
			EventCenter.Notify(TestEvent.Hit, new Notification<string, int>("hit", 4));
			Assert.Equal(new[] { "hit3" }, got);
		}

		[Fact]
		public void GameSettingDataManager_LoadsTablesByTypeAndReportsLookupErrors()
		{
			// With an empty table map, a lookup throws with a message that mentions Load instead
			// of returning null.
			GameSettingDataManager.Load(new Dictionary<Type, string>());
			Assert.Contains("Load", Assert.ThrowsAny<Exception>(() => GameSettingDataManager.GetData<Row>("a1")).Message);

			// Row's table is read from the Rows resource, which holds two rows, b2 among them
			// named Bow.
			GameSettingDataManager.Load(new Dictionary<Type, string> { { typeof(Row), "Rows" } });
			Assert.Equal("Bow", GameSettingDataManager.GetData<Row>("b2").Name);
			Assert.Equal(2, GameSettingDataManager.GetDataDictionary<Row>().Count);
			// A missing id names both the id and the file in the exception; a type with no loaded
			// table also throws KeyNotFoundException.
			Assert.Contains("'zz' in file Rows", Assert.Throws<KeyNotFoundException>(() => GameSettingDataManager.GetData<Row>("zz")).Message);
			Assert.Throws<KeyNotFoundException>(() => GameSettingDataManager.GetData<Packed>("a1"));
		}

		[Fact]
		public void LocalizationManager_TransformsLoadedTextAndNamesMissingIds()
		{
			var manager = new LocalizationManager();
			// Before any text is loaded, every id gives an empty string, not the not-found text.
			Assert.Equal(string.Empty, manager.GetLocalizedString(1));
			manager.LoadLocalizedText("Lang", Language.English);
			// The loaded text keeps its markup and newline, and the WithoutNewLine form drops the
			// \n and joins the halves; ids 2 and 3 have no text and get the id in brackets.
			Assert.Equal("<b>Hi</b>\nthere", manager.GetLocalizedString(1u));
			Assert.Equal("<b>Hi</b>there", manager.GetLocalizedStringWithoutNewLine(1));
			Assert.Equal("[2] text not found", manager.GetLocalizedString(2));
			Assert.Equal("[3] text not found", manager.GetLocalizedString(3));
		}

		[Fact]
		public void JsonConverters_ReadAndWriteStringPackedValues()
		{
			// Each field arrives as one string: a comma list, an empty string for names, and
			// escaped JSON objects for costs and drops, whose chances are strings too.
			Packed read = JsonConvert.DeserializeObject<Packed>(
				"{\"Ints\":\"3,5,8\",\"Names\":\"\",\"Costs\":\"{\\\"gold\\\":5}\",\"Drops\":\"{\\\"a\\\":\\\"60\\\",\\\"b\\\":\\\"40\\\"}\"}");
			Assert.Equal(new[] { 3, 5, 8 }, read.Ints);
			// An empty string gives an empty array, not an array holding one empty name.
			Assert.Empty(read.Names);
			Assert.Equal(5, read.Costs["gold"]);
			Assert.Equal(new[] { "a60", "b40" }, read.Drops.ConvertAll(p => p.ItemId + p.Probability));

			string written = JsonConvert.SerializeObject(new Packed { Ints = new[] { 4, 5 }, Names = new[] { "x", "y" }, Costs = read.Costs });
			// Writing packs the values again: 4,5 and x,y as comma strings and the costs as an
			// escaped JSON object.
			Assert.Contains("\"Ints\":\"4,5\",\"Names\":\"x,y\",\"Costs\":\"{\\\"gold\\\":5}\"", written);

			// The chances 60 and 30 total 90, short of 100, so reading the drops throws.
			Assert.Throws<ProbabilityNotReachHundredPercentageException>(() =>
				JsonConvert.DeserializeObject<Packed>("{\"Drops\":\"{\\\"a\\\":\\\"60\\\",\\\"b\\\":\\\"30\\\"}\"}"));

			// Chances keep the data's decimal point on a device whose culture writes a decimal comma.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE writes the decimal comma, yet "62.5" must still read as 62.5. The finally
			// restores the culture so the tests that follow see the original.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				read = JsonConvert.DeserializeObject<Packed>("{\"Drops\":\"{\\\"a\\\":\\\"62.5\\\",\\\"b\\\":\\\"37.5\\\"}\"}");
				Assert.Equal(new[] { 62.5f, 37.5f }, read.Drops.ConvertAll(p => p.Probability));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void JsonDeserializer_ReadsBuiltInListsByIdAndKeyedObjects()
		{
			// With true, the input's data array is keyed by each row's ID; the row whose ID is
			// empty is dropped, leaving a1 as the only key.
			Dictionary<string, Row> builtIn = JsonDeserializer.Deserialize<string, Row>("{\"data\":[{\"ID\":\"a1\",\"Cost\":5},{\"ID\":\"\",\"Cost\":6}]}", true);
			Assert.Equal(new[] { "a1" }, builtIn.Keys);
			Assert.Equal(5, builtIn["a1"].Cost);
			// Packed has no ID field, and reading it as a built-in list throws FormatException.
			Assert.Throws<FormatException>(() => JsonDeserializer.Deserialize<string, Packed>("{\"data\":[{}]}", true));

			// With false, each top-level property name becomes the key and its object the value.
			Dictionary<string, Row> keyed = JsonDeserializer.Deserialize<string, Row>("{\"k\":{\"Name\":\"Axe\"}}", false);
			Assert.Equal("Axe", keyed["k"].Name);
		}

		[Fact]
		public void SavedDataManager_SavesSlotsToDiskAndLoadsThemBack()
		{
			var manager = new SavedDataManager();
			// The slot starts empty, so the factory's new row is what the callback receives.
			manager.CreateSavedData("Saves", "slot1");
			Row created = null;
			manager.GetOrCreateData<Row>("slot1", "player", () => new Row { Name = "New" }, pRow => created = pRow);
			Assert.Equal("New", created.Name);

			int saves = 0;
			// The longer record is written first, so reading back Tester and 7 works only if the
			// shorter save replaces the whole file; each SetData calls its callback once, giving
			// 2.
			manager.SetData("slot1", "player", new Row { Name = "A much longer name than the next", Cost = 100 }, () => saves++);
			manager.SetData("slot1", "player", new Row { Name = "Tester", Cost = 7 }, () => saves++);
			Assert.Equal(2, saves);

			// Creating the slot again reads it from disk; the throwing factory proves the row came
			// from the file.
			manager.CreateSavedData("Saves", "slot1");
			Row loaded = null;
			manager.GetOrCreateData<Row>("slot1", "player", () => throw new InvalidOperationException("not loaded"), pRow => loaded = pRow);
			Assert.Equal(("Tester", 7), (loaded.Name, loaded.Cost));
			Assert.Contains("Tester", File.ReadAllText(Path.Combine(DataPath, "Saves", "slot1.json")));
		}

		[Fact]
		public void Wallet_EarnsAndPaysWithinBounds()
		{
			var wallet = new ResourceDataDictionary { { 1, 10 } };
			// 10 plus 5 would be 15, but the cap of 12 stops it at 12.
			wallet.Earn(1, 5, 12);
			Assert.Equal(12, wallet.GetAmount(1));
			// Paying 20 out of 12 leaves 0, not a negative amount.
			wallet.Pay(1, 20);
			Assert.Equal(0, wallet.GetAmount(1));
			// int.MaxValue - 1 plus 10 would overflow; the cap holds it at int.MaxValue.
			wallet[1] = int.MaxValue - 1;
			wallet.Earn(1, 10, int.MaxValue);
			Assert.Equal(int.MaxValue, wallet.GetAmount(1));
			// A key never added reads as 0.
			Assert.Equal(0, wallet.GetAmount(2));
		}

		[Fact]
		public void MinMaxValues_ClampAndFollowTheirMaximum()
		{
			// Starts at 50 of 100: adding 70 stops at 100 and records 50 as the previous value.
			var hp = new BaseMinMaxValue(50, 100);
			int changes = 0;
			hp.ValueChangedCallback += pValue => changes++;
			hp.ChangeValue(70);
			Assert.Equal((100, 50), (hp.Value, hp.PreviousValue));
			// -200 empties it to 0; ChangeValue(10) then leaves it at 0 with no callback, so only
			// 70, -200 and the Refill count, giving 3 changes.
			hp.ChangeValue(-200);
			hp.ChangeValue(10);
			Assert.Equal(0, hp.Value);
			hp.Refill();
			Assert.Equal((100, 3), (hp.Value, changes));

			// Starts full at 10; -2 gives 8, and raising the maximum by 5 lifts the value by 5 as
			// well, to 13 of 15.
			var flexible = new FlexibleMinMaxValue(10);
			flexible.ChangeValue(-2);
			flexible.ChangeMaxValue(5);
			Assert.Equal((13, 15), (flexible.Value, flexible.MaxValue));
			// Lowering the maximum by 10, to 5, caps the value at 5 rather than taking 10 off the
			// 13.
			flexible.ChangeMaxValue(-10);
			Assert.Equal((5, 5), (flexible.Value, flexible.MaxValue));
		}

		[Fact]
		public void Cryptographers_RoundTripAndUnknownTypeIsRefused()
		{
			// Mixing ASCII with non-ASCII characters makes each round trip cover multi-byte text.
			const string text = "coins:100 金幣";
			var encoded = new HashSet<string>();
			// CreateInstance replaces Instance; the three encodings must all differ, giving a set
			// of 3.
			foreach (CryptographyType type in new[] { CryptographyType.NONE, CryptographyType.BASE_64, CryptographyType.DES })
			{
				CryptographyHandler.CreateInstance(type);
				string data = CryptographyHandler.Instance.Encode(text);
				Assert.Equal(text, CryptographyHandler.Instance.Decode(data));
				encoded.Add(data);
			}
			Assert.Equal(3, encoded.Count);
			ICryptographer last = CryptographyHandler.Instance;
			// An undefined type throws and leaves the previous instance in place.
			Assert.Throws<ArgumentException>(() => CryptographyHandler.CreateInstance((CryptographyType)99));
			Assert.Same(last, CryptographyHandler.Instance);
		}
	}
}
