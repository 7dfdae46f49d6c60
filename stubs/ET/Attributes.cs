// Stand-in for the ET framework's attributes (library not available here): ObjectSystem and Event are read by EventSystem.Add; the rest only mark code.
using System;

namespace ET
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ObjectSystemAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventAttribute : Attribute
    {
        internal SceneType SceneType { get; }
        public EventAttribute(SceneType sceneType) { SceneType = sceneType; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentOfAttribute : Attribute
    {
        /// <summary>
        /// The type is dropped here, unlike ET, which keeps it on the attribute; ChildOf and
        /// FriendOf do the same.
        /// </summary>
        public ComponentOfAttribute(Type type = null) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ChildOfAttribute : Attribute
    {
        public ChildOfAttribute(Type type = null) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FriendOfAttribute : Attribute
    {
        public FriendOfAttribute(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class StaticFieldAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class EnableMethodAttribute : Attribute { }
}
