// Stand-in for the client's server: the web service that runs operations by code on the company
// database can't be had here. This small replacement answers KQ_LeaveAnsList_Query from the leave
// records in LeaveData.xml in the program's folder; an unknown operation code, or a date it can't
// read, gets false and an Exception table that says why.
using System;
using System.Data;
using System.Globalization;
using System.IO;

namespace ZENLEREX.Win.Common
{
	public class ZENLEREXWebService
	{
		public bool Execute(DataSet request, ref DataSet reply)
		{
			string code = request.Tables["OperationObject"].Rows[0]["Code"].ToString();
			if (code != "KQ_LeaveAnsList_Query")
				return Fail(reply, "未知的操作: " + code);
			DataTable condition = request.Tables["QueryCondition"];
			DateTime begin, end;
			if (!ReadDate(GetQueryConditionValue.GetValue(condition, "BeginDate"), out begin)
				|| !ReadDate(GetQueryConditionValue.GetValue(condition, "EndDate"), out end))
				return Fail(reply, "日期应为 yyyy-MM-dd");
			string employeeCode = GetQueryConditionValue.GetValue(condition, "EmployeeCode");
			string leaveType = GetQueryConditionValue.GetValue(condition, "LeaveType");
			bool total = GetQueryConditionValue.GetValue(condition, "Type") == "1";

			DataSet data = new DataSet();
			data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LeaveData.xml"));
			DataTable result = data.Tables["Leave"].Clone();
			result.TableName = "ReturnTable";
			foreach (DataRow dr in data.Tables["Leave"].Rows)
			{
				DateTime day;
				ReadDate(dr["LeaveBeginTime"].ToString().Substring(0, 10), out day);
				if (day < begin || day > end
					|| employeeCode != "" && dr["EmployeeCode"].ToString() != employeeCode
					|| leaveType != "" && dr["LeaveType"].ToString() != leaveType)
					continue;
				DataRow sum = null;
				foreach (DataRow row in result.Rows)
				{
					if (total && row["EmployeeCode"].Equals(dr["EmployeeCode"]) && row["LeaveType"].Equals(dr["LeaveType"]))
						sum = row;
				}
				if (sum != null)
					sum["Days"] = (Days(sum) + Days(dr)).ToString(CultureInfo.InvariantCulture);
				else if (total)
					result.Rows.Add(dr["EmployeeCode"], dr["EmployeeName"], dr["LeaveType"], "", "", dr["Days"], "");
				else
					result.ImportRow(dr);
			}
			reply.Tables.Add(result);
			return true;
		}

		private static decimal Days(DataRow row)
		{
			return decimal.Parse(row["Days"].ToString(), CultureInfo.InvariantCulture);
		}

		private static bool ReadDate(string text, out DateTime date)
		{
			return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
		}

		private static bool Fail(DataSet reply, string message)
		{
			DataTable dt = reply.Tables.Add("Exception");
			dt.Columns.Add("Message");
			dt.Rows.Add(message);
			return false;
		}
	}
}
