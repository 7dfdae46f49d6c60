// Stand-in for FairyGUI's GObject (library not available here): the base of every view object, with position, size, flags, click and tweens.
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        DisplayObject _displayObject;

        public string name { get; set; } = "";
        public object data { get; set; }
        public bool visible { get; set; } = true;
        public bool touchable { get; set; } = true;
        public bool grayed { get; set; }
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
        public float alpha { get; set; } = 1f;
        public float scaleY { get; set; } = 1f;
        internal GComponent parent { get; set; }
        internal bool isDisposed { get; private set; }
        public EventListener onClick { get; }

        public GObject()
        {
            onClick = new EventListener();
        }

        public Vector2 xy => new Vector2(x, y);

        public Vector2 size => new Vector2(width, height);

        public void SetXY(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        // z is depth in FairyGUI; nothing here draws, so only x and y are kept.
        public void SetPosition(float x, float y, float z) => SetXY(x, y);

        internal void SetSize(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        // The native object that draws this one; made when first asked for.
        public DisplayObject displayObject => _displayObject ??= new DisplayObject(name);

        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GTextField asTextField => this as GTextField;
        public GList asList => this as GList;
        public GLoader asLoader => this as GLoader;
        public GGraph asGraph => this as GGraph;
        public GImage asImage => this as GImage;

        public GTweener TweenFade(float endValue, float duration) =>
            GTween.To(alpha, endValue, duration).SetTarget(this, v => alpha = v);

        public GTweener TweenScaleY(float endValue, float duration) =>
            GTween.To(scaleY, endValue, duration).SetTarget(this, v => scaleY = v);

        public GTweener TweenMoveX(float endValue, float duration) =>
            GTween.To(x, endValue, duration).SetTarget(this, v => x = v);

        // Takes the object off its parent and releases it; its tweens stop.
        public virtual void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;
            parent?.RemoveChild(this);
        }
    }
}
