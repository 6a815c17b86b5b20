// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the widgets' state, which the text player shows and drives.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Always one instance here, while Unity's current is null until an EventSystem is active.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject { get; set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class ScrollRect : Behaviour
    {
        private Transform contentNode;

        /// <summary>The child "Content" that the ScrollRect makes itself (not a scene node).</summary>
        public Transform content
        {
            get
            {
                if (contentNode == null)
                {
                    // Unity's content is an assigned reference; this stub makes its own child on
                    // first read.
                    contentNode = new GameObject("Content").transform;
                    contentNode.SetParent(transform);
                }
                return contentNode;
            }
        }

        public Vector2 normalizedPosition { get; set; }
    }
}
