/*
 * Plain user record: ids, cash and dice counts, dice progress, guide step, name, a list of full
 * collections and a map of collecting tasks by id.
 */
using System.Collections.Generic;

namespace ET
{
    public class UserInfo
    {
		public int user_id;
		public int hall_atlas_id;
		public bool first_pay;
		public int cash;
		public int dice;
		public int dice_prog;
		public int guide_id;
		public string userName;
		public List<int> collectFull = new List<int>();

		public Dictionary<int, AtlasInfo> collectingTask = new Dictionary<int, AtlasInfo>();
	}
}
