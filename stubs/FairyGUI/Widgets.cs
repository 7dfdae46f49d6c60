// Stand-in for FairyGUI's GTextField, GImage, GLoader, GGraph and NTexture (library not available here): plain holders of what the code sets.
using UnityEngine;

namespace FairyGUI
{
    public class GTextField : GObject
    {
        public string text { get; set; } = "";
    }

    public class GImage : GObject
    {
        public float fillAmount { get; set; } = 1f;
    }

    public class GLoader : GObject
    {
        NTexture _texture;

        public string url { get; set; } = "";

        // Showing a texture replaces what the url showed.
        public NTexture texture
        {
            get => _texture;
            set
            {
                _texture = value;
                url = null;
            }
        }
    }

    // Holds a native object (a GoWrapper); replacing or disposing it disposes the one held.
    public class GGraph : GObject
    {
        DisplayObject native;

        public void SetNativeObject(DisplayObject obj)
        {
            if (native != null && native != obj) native.Dispose();
            native = obj;
        }

        public override void Dispose()
        {
            if (isDisposed) return;
            native?.Dispose();
            native = null;
            base.Dispose();
        }
    }

    public class NTexture
    {
        // The sprite shown (kept for the tests; FairyGUI hands it to the GPU).
        internal Sprite sprite { get; }

        public NTexture(Sprite sprite)
        {
            this.sprite = sprite;
        }
    }
}
