// Stand-in for the Unity engine: the UI, its events and the event system's pointer events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Sprite overrideSprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// Only the drag delta exists here; Unity's PointerEventData also carries position, button
        /// and more, and is built from an EventSystem.
        /// </summary>
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
