// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvent: Text, Image with a clamped fillAmount,
// Button with onClick, Scrollbar. State only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        // As in Unity, a listener whose target is a destroyed object is not called.
        public void Invoke()
        {
            foreach (Action a in listeners.ToArray())
                if (!(a.Target is Object target) || target != null) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void OnCloned() { onClick = new ButtonClickedEvent(); }
    }

    public class Scrollbar : Behaviour
    {
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
    }
}

namespace UnityEngine.Tilemaps
{
    // Placeholder: the game only names the namespace.
    public class Tilemap : Component { }
}
