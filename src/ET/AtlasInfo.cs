using System.Collections.Generic;

namespace ET
{
    /// <summary>
    /// One atlas being collected, saved inside UserInfo: its id, whether all nine pieces are in,
    /// and the ids of the pieces collected so far.
    /// </summary>
    public class AtlasInfo
    {
        public int id;
        public bool complete;
        public List<int> collectAtlas = new List<int>();
    }
}
