/*
 * Holds a report's target table name and its query-string payload, both fixed at construction.
 */
namespace Client.Report
{
	public class JallaTecReport
	{
		public JallaTecReport(string pTableName, string pData)
		{
			TableName = pTableName;
			Data = pData;
		}

		public string TableName
		{
			get; 
			private set;
		}

		public string Data
		{
			get; 
			private set;
		}
	}
}
