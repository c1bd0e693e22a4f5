// The stand-in's own host API (Unity has none such), its UI half: the pointer (Hover, Click) as
// Unity's event system would deliver it, typing into the selected field, and a text picture of
// the screen (Render).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        private static GameObject hovered;

        /// <summary>
        /// Moves the pointer onto the object: pointer exit to the object hovered before (when it is
        /// still there and is another one), then pointer enter to this one. The pointer already on
        /// it gets nothing.
        /// </summary>
        public static void Hover(GameObject target)
        {
            GameObject previous = hovered;
            if (ReferenceEquals(previous, target))
            {
                return;
            }

            hovered = target;
            if (previous != null && !ReferenceEquals(previous, target))
            {
                // The pointer leaves it whatever now blocks the pointer there.
                Deliver<IPointerExitHandler>(previous, false, (h, data) => h.OnPointerExit(data));
            }

            Deliver<IPointerEnterHandler>(target, true, (h, data) => h.OnPointerEnter(data));
        }

        /// <summary>Hovers the object, then clicks it.</summary>
        public static void Click(GameObject target)
        {
            Hover(target);
            Deliver<IPointerClickHandler>(target, true, (h, data) => h.OnPointerClick(data));
        }

        /// <summary>An object hidden or gone since it was hovered is no longer under the pointer.</summary>
        private static void ForgetHidden()
        {
            if (hovered != null && !hovered.activeInHierarchy)
            {
                hovered = null;
            }
        }

        /// <summary>Adds the text to the input field that the event system has selected, if any.</summary>
        public static void Type(string text)
        {
            GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
            if (selected == null || !selected.activeInHierarchy)
            {
                return;
            }

            TMP_InputField field = selected.GetComponent<TMP_InputField>();
            if (field != null && field.isActiveAndEnabled && field.IsInteractable())
            {
                field.text += text;
            }
        }

        /// <summary>
        /// A text picture of the screen: a line for each active object that shows something (a text,
        /// sprite or texture, an input field, toggle, slider or dropdown), indented two spaces per
        /// depth, with its name, its text in quotes and its sprite and value; wholly transparent ones
        /// are left out. Then a line for each AudioSource that plays, and one for the screen mode.
        /// </summary>
        public static string Render()
        {
            StringBuilder picture = new StringBuilder();
            GameObject[] all = Roots.ToArray();
            foreach (GameObject root in all)
            {
                RenderObject(root, 0, picture);
            }

            foreach (GameObject root in all)
            {
                foreach (AudioSource source in root.GetComponentsInChildren<AudioSource>(true))
                {
                    if (source.isPlaying)
                    {
                        picture.Append("audio ").Append(source.name)
                            .Append(" clip=").Append(source.clip.name)
                            .Append(" volume=").Append(Number(source.volume)).AppendLine();
                    }
                }
            }

            Resolution mode = Screen.currentResolution;
            picture.Append("screen ").Append(mode.width).Append('x').Append(mode.height)
                .Append(Screen.fullScreen ? " fullscreen" : " windowed").AppendLine();
            return picture.ToString();
        }

        static partial void OnReset()
        {
            hovered = null;
        }

        /// <summary>
        /// Sends a pointer event to the first object, from the target up through its parents, that
        /// has an enabled behaviour implementing the handler; each such behaviour on it gets it.
        /// Nothing is sent to an inactive target, nor, for an event of the pointer hitting it
        /// (raycast), below a CanvasGroup that does not block raycasts.
        /// </summary>
        private static void Deliver<T>(GameObject target, bool raycast, Action<T, PointerEventData> send) where T : class
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }

            for (Transform t = target.transform; raycast && t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                {
                    return;
                }
            }

            PointerEventData data = new PointerEventData(EventSystem.current);
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.Components
                    .Where(c => c is Behaviour b && b.isActiveAndEnabled && c is T)
                    .Cast<T>()
                    .ToList();
                if (handlers.Count == 0)
                {
                    continue;
                }

                foreach (T handler in handlers)
                {
                    if (handler is Behaviour b && b.isActiveAndEnabled)
                    {
                        Guard(() => send(handler, data));
                    }
                }

                return;
            }
        }

        private static void RenderObject(GameObject gameObject, int depth, StringBuilder picture)
        {
            if (!gameObject.activeSelf || gameObject.GetComponent<LeanTweenRunner>() != null)
            {
                return;
            }

            CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
            if (group != null && group.enabled && group.alpha <= 0f)
            {
                return;
            }

            string line = Describe(gameObject);
            if (line.Length > 0)
            {
                picture.Append(' ', depth * 2).Append(gameObject.name).Append(line).AppendLine();
            }

            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                RenderObject(child.gameObject, depth + 1, picture);
            }
        }

        /// <summary>What the object shows, after its name; empty when it shows nothing.</summary>
        private static string Describe(GameObject gameObject)
        {
            StringBuilder line = new StringBuilder();
            foreach (Component component in gameObject.Components)
            {
                if (component is Graphic graphic && (!graphic.enabled || graphic.color.a <= 0f))
                {
                    continue;
                }

                switch (component)
                {
                    case TMP_Text text when !string.IsNullOrEmpty(text.text):
                        line.Append(' ').Append(Quote(text.text));
                        break;
                    case Image image when image.sprite != null:
                        line.Append(" sprite=").Append(image.sprite.name);
                        break;
                    case RawImage raw when raw.texture != null:
                        line.Append(" texture").Append(raw.texture.name.Length > 0 ? "=" + raw.texture.name : string.Empty);
                        break;
                    case SpriteRenderer renderer when renderer.sprite != null && renderer.color.a > 0f:
                        line.Append(" sprite=").Append(renderer.sprite.name);
                        break;
                    case TMP_InputField field when field.enabled:
                        line.Append(" input=").Append(Quote(field.text));
                        break;
                    case Toggle toggle when toggle.enabled:
                        line.Append(" toggle=").Append(toggle.isOn ? "on" : "off");
                        break;
                    case Slider slider when slider.enabled:
                        line.Append(" slider=").Append(Number(slider.value));
                        break;
                    case TMP_Dropdown dropdown when dropdown.enabled:
                        bool chosen = dropdown.value >= 0 && dropdown.value < dropdown.options.Count;
                        line.Append(" dropdown=").Append(chosen ? Quote(dropdown.options[dropdown.value].text) : dropdown.value.ToString(CultureInfo.InvariantCulture));
                        break;
                }
            }

            return line.ToString();
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\r", string.Empty).Replace("\n", "\\n") + "\"";
        }

        private static string Number(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
