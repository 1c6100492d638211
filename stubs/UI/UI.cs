// Stand-in for Unity's UI: Text builds a quad for each character and lets the mesh effects on its
// object change it; Image holds its sprite and fill.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        const float GlyphSize = 10;

        [SerializeField]
        string m_Text = "";

        /// <summary>The glyph quads after the mesh effects, rebuilt when the text is set.</summary>
        public VertexHelper mesh { get; private set; }

        public string text
        {
            get { return m_Text; }
            // Rebuilds at once, unlike Unity's Text, which only marks itself dirty; null throws
            // here, where Unity stores an empty string.
            set
            {
                m_Text = value;
                mesh = new VertexHelper();
                for (int i = 0; i < value.Length; i++)
                {
                    float x = i * GlyphSize;
                    mesh.AddUIVertexQuad(new[]
                    {
                        new UIVertex { position = new Vector3(x, 0, 0) },
                        new UIVertex { position = new Vector3(x, GlyphSize, 0) },
                        new UIVertex { position = new Vector3(x + GlyphSize, GlyphSize, 0) },
                        new UIVertex { position = new Vector3(x + GlyphSize, 0, 0) },
                    });
                }
                foreach (BaseMeshEffect effect in gameObject.GetComponents<BaseMeshEffect>())
                    effect.ModifyMesh(mesh);
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public struct UIVertex
    {
        /// <summary>
        /// Unity's UIVertex also carries color, normal and UV fields.
        /// </summary>
        public Vector3 position;
    }

    /// <summary>Quads of four stored vertices, streamed as two triangles (0, 1, 2) and (2, 3, 0).</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public int currentIndexCount
        {
            get { return indices.Count; }
        }

        public void AddUIVertexQuad(UIVertex[] quad)
        {
            int start = vertices.Count;
            vertices.AddRange(quad);
            foreach (int i in new[] { 0, 1, 2, 2, 3, 0 })
                indices.Add(start + i);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices)
                stream.Add(vertices[i]);
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);

        /// <summary>
        /// Ignores the enabled flag, unlike Unity, which checks isActiveAndEnabled.
        /// </summary>
        public bool IsActive()
        {
            return gameObject.activeInHierarchy;
        }
    }
}
