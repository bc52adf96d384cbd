// Stand-ins for UnityEngine.Renderer, SpriteRenderer, MeshRenderer, LineRenderer, TrailRenderer and SortingLayer:
// nothing is drawn; the renderers hold the sorting, material, sprite, colours and points they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class SortingLayer
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>The id of a sorting layer: "Default" is 0; the project's other layers (not in the first commit)
        /// are taken to exist and get ids in the order they are first named.</summary>
        public static int NameToID(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            int i = names.IndexOf(name);
            if (i < 0)
            {
                names.Add(name);
                i = names.Count - 1;
            }
            return i;
        }

        internal static string IDToName(int id) { return id >= 0 && id < names.Count ? names[id] : ""; }
    }

    public class Renderer : Component
    {
        [SerializeField] int m_SortingLayerID;
        [SerializeField] int m_SortingOrder;
        [SerializeField] Material m_Material;

        public int sortingLayerID { get => m_SortingLayerID; set => m_SortingLayerID = value; }

        public string sortingLayerName
        {
            get => SortingLayer.IDToName(m_SortingLayerID);
            set => m_SortingLayerID = SortingLayer.NameToID(value);
        }

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }

        public Material material { get => m_Material; set => m_Material = value; }

        public Material sharedMaterial { get => m_Material; set => m_Material = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] Color m_StartColor = Color.white, m_EndColor = Color.white;
        [SerializeField] float m_StartWidth = 1f, m_EndWidth = 1f;
        [SerializeField] Vector3[] m_Positions = new Vector3[0];

        public void SetColors(Color start, Color end)
        {
            m_StartColor = start;
            m_EndColor = end;
        }

        public void SetWidth(float start, float end)
        {
            m_StartWidth = start;
            m_EndWidth = end;
        }

        public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, count); }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < m_Positions.Length && i < positions.Length; i++) m_Positions[i] = positions[i];
        }
    }
}
