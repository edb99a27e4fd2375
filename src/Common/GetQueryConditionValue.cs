using System.Data;

namespace ZENLEREX.Win.Common
{
	public class GetQueryConditionValue
	{
		/// <summary>
		/// Value of the condition row whose Name is name, "" if none.
		/// </summary>
		public static string GetValue(DataTable condition, string name)
		{
			foreach (DataRow dr in condition.Rows)
			{
				if (dr["Name"].ToString() == name)
					return dr["Value"].ToString();
			}
			return "";
		}
	}
}
