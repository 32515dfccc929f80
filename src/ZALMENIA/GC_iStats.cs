/*
 * Wraps the GamesGrid iStats ActionEvent call, sending at most one label/value pair as its
 * options.
 */
using System.Collections.Generic;

using LORVETIX;

namespace ZALMENIA
{
	public class GC_iStats
	{
		public static void sendiStats(string action_name, string action_type)
		{
			sendiStats(action_name, action_type, null, null);
		}
		public static void sendiStats(string action_name, string action_type, string label, string value)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			// If either label or value is null, an empty dictionary is sent rather than null.
			if (label != null && value != null)
			{
				dict.Add(label, value);
			}
			
			GamesGrid.iStats.ActionEvent(action_name, action_type, dict);
		}
	}
}
