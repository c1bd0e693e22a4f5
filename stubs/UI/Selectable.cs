// Stands in for Unity's UnityEngine.UI.Selectable: the base of the controls that can be selected.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A control that can be selected and made non-interactable.</summary>
    public class Selectable : MonoBehaviour
    {
        /// <summary>Whether the control itself takes input.</summary>
        public bool interactable { get; set; } = true;

        /// <summary>The control's tints.</summary>
        public ColorBlock colors { get; set; }

        /// <summary>True when interactable and no CanvasGroup on it or above it turns interaction off.</summary>
        public bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }

            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Makes this the current event system's selected object.</summary>
        public void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>The previous active Selectable among its siblings, wrapping round to the last.</summary>
        public Selectable FindSelectableOnUp()
        {
            return FindSibling(-1);
        }

        /// <summary>The next active Selectable among its siblings, wrapping round to the first.</summary>
        public Selectable FindSelectableOnDown()
        {
            return FindSibling(1);
        }

        /// <summary>
        /// Sets a control's value; a different one raises its value-changed event, as Unity's
        /// controls do.
        /// </summary>
        protected static void SetValue<T>(ref T field, T value, UnityEvent<T> changed)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            changed.Invoke(value);
        }

        private Selectable FindSibling(int step)
        {
            Transform parent = transform.parent;
            if (parent == null)
            {
                return null;
            }

            int count = parent.childCount;
            int index = transform.GetSiblingIndex();
            for (int i = 1; i < count; i++)
            {
                Transform sibling = parent.GetChild(((index + step * i) % count + count) % count);
                Selectable selectable = sibling.GetComponent<Selectable>();
                if (selectable != null && selectable.isActiveAndEnabled)
                {
                    return selectable;
                }
            }

            return null;
        }
    }
}
