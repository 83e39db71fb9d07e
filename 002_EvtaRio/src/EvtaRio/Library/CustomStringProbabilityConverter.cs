/*
 * Reads weighted drop tables into a list of ProbabilityItem. Each table is a JSON object kept in a
 * string field that maps item ids to chance strings, and tables whose chances add up to less than
 * 100 are rejected. Writing serializes the list back to JSON text inside a string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EvtaRio.Library
{
	public class ProbabilityItem
	{
		/// <summary>
		/// JsonProperty lets Newtonsoft fill these private setters.
		/// </summary>
		[JsonProperty]
		public float Probability { get; private set; }

		[JsonProperty]
		public string ItemId { get; private set; }

		public ProbabilityItem(float pProbability, string pItemId)
		{
			Probability = pProbability;
			ItemId = pItemId;
		}
	}

	public class CustomStringProbabilityConverter : JsonConverter
	{
		private const char COMMA = ',';

		public CustomStringProbabilityConverter()
		{
		}

		public override bool CanConvert(Type objectType)
		{
			if(objectType == typeof(List<ProbabilityItem>))
			{
				return true;
			}

			return false;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			string data = (string)reader.Value;
			Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);

			List<ProbabilityItem> resultList = new List<ProbabilityItem>();
			foreach(KeyValuePair<string, string> item in dictionary)
			{
				// Chances are read with the data's decimal point whatever the device's culture, and a
				// chance that is not a number throws a FormatException.
				float probability = float.Parse(item.Value, CultureInfo.InvariantCulture);
				resultList.Add(new ProbabilityItem(probability, item.Key));
			}

			float amount = CountProbabilityAmount(resultList);
			// Only totals under 100 are rejected: "60" and "30" add up to 90 and throw, while 60
			// and 50 pass.
			if(amount < 100)
			{
				throw new ProbabilityNotReachHundredPercentageException(string.Format("Amount is {0}%", amount));
			}

			return resultList;
		}

		private float CountProbabilityAmount(List<ProbabilityItem> pProbabilityItemList)
		{
			float total = 0;
			foreach(ProbabilityItem item in pProbabilityItemList)
			{
				total += item.Probability;
			}

			return total;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			string data = JsonConvert.SerializeObject(value);
			writer.WriteValue(data);
		}
	}
}
