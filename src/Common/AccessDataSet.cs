using System.Data;

namespace ZENLEREX.Win.Common
{
	public class AccessDataSet
	{
		/// <summary>
		/// A server request for the operation code; the caller adds its tables.
		/// </summary>
		public DataSet CreatInDataSet(string code)
		{
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add("OperationObject");
			dt.Columns.Add("Code");
			dt.Rows.Add(code);
			return ds;
		}
	}
}
