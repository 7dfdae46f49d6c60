/*
 * Tags a view class with its WindowId. UIManage.Load scans the assembly for this tag to map each
 * id to its class.
 */
using System;

namespace ET
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UIViewAttribute: Attribute
    {
        public WindowId WindowId { get; private set; }
  
        public UIViewAttribute(WindowId windowId)
        {
            this.WindowId = windowId;
        }
    }

}
