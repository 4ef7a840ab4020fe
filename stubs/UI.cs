// Stand-in for UnityEngine.UI and UnityEngine.Events: the widgets' state, click events and the
// Text mesh that mesh effects modify. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public const float CharWidth = 10;

        /// <summary>One quad per character, side by side, after every mesh effect on the object.</summary>
        public List<UIVertex> vertices
        {
            get
            {
                var vh = new VertexHelper();
                for (int i = 0; i < text.Length; i++)
                {
                    float x = i * CharWidth;
                    vh.AddQuad(new Vector3(x, 0, 0), new Vector3(x, CharWidth, 0), new Vector3(x + CharWidth, CharWidth, 0), new Vector3(x + CharWidth, 0, 0));
                }
                foreach (BaseMeshEffect effect in gameObject.components.OfType<BaseMeshEffect>()) effect.ModifyMesh(vh);
                return vh.verts;
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// These widgets have no members here, unlike Unity's, which carry a value and a change event.
    /// </summary>
    public class Slider : MonoBehaviour { }
    public class InputField : MonoBehaviour { }
    public class Toggle : MonoBehaviour { }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public class VertexHelper
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return verts.Count; } }
        public int currentIndexCount { get { return indices.Count; } }

        internal void AddQuad(params Vector3[] corners)
        {
            int first = verts.Count;
            foreach (Vector3 c in corners) verts.Add(new UIVertex { position = c });
            indices.AddRange(new[] { first, first + 1, first + 2, first + 2, first + 3, first });
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(indices.Select(i => verts[i]));
        }

        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
