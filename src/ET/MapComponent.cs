/*
 * Holds the state of a map view built from a FairyGUI panel: its root and image objects, a moving
 * flag, a horizontal offset and total width, the created map objects and map nodes keyed by int.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine.PlayerLoop;
using PlayerLoopTiming = Cysharp.Threading.Tasks.PlayerLoopTiming;

namespace ET
{
    public class MapComponent : Entity, IAwake<GComponent>
    {
        public GComponent mPanel;
        public EMapSize eMapSize;

        public GComponent mapRoot;
        public GImage localImg;

        public bool IsMoving;
        public int localMapId;
        public float mOffsetX;
        public int mTotalWidth = 0;

        public List<GObject> mapList = new List<GObject>();
        public Dictionary<int, MapNode> mMapNodeDict = new Dictionary<int, MapNode>();
    }
}
