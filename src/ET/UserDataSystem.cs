/*
 * Hooks UserData into the entity system's lifecycle: the awake and destroy systems forward to
 * UserData's own Awake and Destroy methods.
 */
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

    [ObjectSystem]
    public class UserDataDestroySystem : DestroySystem<UserData>
    {
        protected override void Destroy(UserData self)
        {
            self.Destroy();
        }
    }
}
