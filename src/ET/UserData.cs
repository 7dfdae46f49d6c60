/*
 * Scene-level user state: a static instance, the saved UserInfo, a PlayerPrefs key name, an atlas
 * id list and a guiding flag.
 */
using System.Collections.Generic;

namespace ET
{
	[ComponentOf(typeof(Scene))]
	public class UserData : Entity, IAwake, IUpdate, IDestroy
    {
		[StaticField]
		public static UserData Instance;

		public UserInfo userInfo;

		public const string PlayerPrefsName = "BlackJackUserInfo";

		public List<int> randomAtlas = new List<int>();

		public bool IsGuiding = false;
	}
}
