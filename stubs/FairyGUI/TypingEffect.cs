// Stand-in for FairyGUI's TypingEffect (library not available here): reveals a text field's text one character at a time.
using System;

namespace FairyGUI
{
    // The field shows the part printed so far; Cancel (or running out of characters) shows it all.
    public class TypingEffect
    {
        readonly GTextField field;
        readonly Func<float, bool> step;
        string full = "";
        int printed;
        bool started;
        float interval, waited;

        public TypingEffect(GTextField textField)
        {
            field = textField;
            step = Step;
        }

        // Takes the field's current text and empties the field.
        public void Start()
        {
            Clock.Remove(step);
            full = field.text ?? "";
            printed = 0;
            started = true;
            field.text = "";
        }

        // Prints one more character; false (and the effect ends) when none was left.
        public bool Print()
        {
            if (!started) return false;
            if (printed >= full.Length)
            {
                Cancel();
                return false;
            }
            printed++;
            field.text = full.Substring(0, printed);
            return true;
        }

        // Prints the rest, one character every interval seconds of simulated time.
        public void PrintAll(float interval)
        {
            this.interval = interval;
            waited = 0;
            Clock.Remove(step);
            Clock.Add(step);
        }

        public void Cancel()
        {
            if (!started) return;
            started = false;
            Clock.Remove(step);
            field.text = full;
        }

        bool Step(float dt)
        {
            waited += dt;
            while (waited >= interval)
            {
                waited -= interval;
                if (!Print()) return true;
            }
            return false;
        }
    }
}
