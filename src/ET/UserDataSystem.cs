using System.Security.Cryptography;
using QFramework;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UserDataAwakeSystem: AwakeSystem<UserData>
    {
        protected override void Awake(UserData self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Despite its name, this class runs UserData's Destroy logic.
    /// </summary>
    [ObjectSystem]
    public class UserDataLoadSystem : DestroySystem<UserData>
    {
        protected override void Destroy(UserData self)
        {
            self.Destroy();
        }
    }
}
