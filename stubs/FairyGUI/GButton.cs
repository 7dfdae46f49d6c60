// Stand-in for FairyGUI's GButton / ButtonMode (library not available here): title, icon, selected; a Check button flips selected on click.
namespace FairyGUI
{
    internal enum ButtonMode
    {
        Common,
        Check,
    }

    public class GButton : GComponent
    {
        string _title, _icon;

        internal ButtonMode mode { get; set; }
        public bool selected { get; set; }

        // Also shown by the button's "title" text child when it has one.
        public string title
        {
            get => _title;
            set
            {
                _title = value;
                if (GetChild("title") is GTextField t) t.text = value;
            }
        }

        // Also shown by the button's "icon" loader child when it has one.
        public string icon
        {
            get => _icon;
            set
            {
                _icon = value;
                if (GetChild("icon") is GLoader l) l.url = value;
            }
        }

        // A click reaching the button: a Check button changes state before its onClick listeners run.
        internal void Clicked()
        {
            if (mode == ButtonMode.Check) selected = !selected;
        }
    }
}
