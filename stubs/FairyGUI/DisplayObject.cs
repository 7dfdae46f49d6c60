// Stand-in for FairyGUI's DisplayObject and GoWrapper (library not available here): the native side of a view object; a GoWrapper holds a GameObject.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        readonly string goName;
        GameObject _gameObject;

        public float x { get; set; }
        public float y { get; set; }

        internal DisplayObject(string name)
        {
            goName = name;
        }

        // Its own GameObject, made when first asked for and kept out of the scene (nothing here draws it).
        public GameObject gameObject => _gameObject ??= new GameObject(goName, false);

        public void SetXY(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        internal virtual void Dispose() { }
    }

    // Shows a GameObject inside the view; disposing the wrapper destroys that GameObject.
    public class GoWrapper : DisplayObject
    {
        GameObject wrapTarget;

        public GoWrapper(GameObject go) : base("GoWrapper")
        {
            wrapTarget = go;
        }

        internal override void Dispose()
        {
            if (wrapTarget != null) Object.Destroy(wrapTarget);
            wrapTarget = null;
        }
    }
}
