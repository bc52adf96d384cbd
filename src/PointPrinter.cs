/*
 * Draws debug outlines of filtered gesture points: each PrintShape call builds a GameObject with a
 * LineRenderer through all points plus a small sphere per point, and queues it so Clear can later
 * destroy it together with its materials.
 */
using UnityEngine;
using CalviNor;
using System.Collections.Generic;

public class PointPrinter : Singleton<PointPrinter>
{
    protected Queue<GameObject> shapeList = new Queue<GameObject>();

    public void PrintShape(List<Vector3> filteredSample, bool printPoint = false)
    {
        if (null != filteredSample && filteredSample.Count > 0)
        {
            GameObject shape = new GameObject();
            shapeList.Enqueue(shape);
            shape.name = "Shape";
            LineRenderer l = shape.AddComponent<LineRenderer>();

            Vector3[] printPosition = new Vector3[filteredSample.Count];
            // One material is shared by every sphere of this shape; the line gets its own second
            // material.
            Material m = new Material(Shader.Find("Particles/Additive"));
            for (int i = 0; i < filteredSample.Count; i++)
            {
                // Points are taken as screen coordinates, converted through the main camera, then
                // passed through ClearZ.
                printPosition[i] = Camera.main.ScreenToWorldPoint(filteredSample[i]).ClearZ();

                GameObject dot = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                dot.GetComponent<MeshRenderer>().material = m;
                dot.transform.position = printPosition[i];
                dot.transform.localScale = new Vector3(.3f, .3f, .3f);
                dot.transform.SetParent(shape.transform);
            }

            l.material = new Material(Shader.Find("Particles/Additive"));
            l.SetColors(Color.blue, Color.cyan);
            l.SetWidth(.2f, .2f);
            l.SetVertexCount(printPosition.Length);
            l.SetPositions(printPosition);
            l.sortingLayerName = "Debug";
        }
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    public void Clear()
    {
        while (shapeList.Count > 0)
        {
            GameObject shape = shapeList.Dequeue();
            if (shape != null)
            {
                LineRenderer l = shape.GetComponent<LineRenderer>();
                // Materials made with new Material are not released with the GameObject, so Clear
                // destroys the line material and the spheres' shared one first.
                if (l != null) Destroy(l.sharedMaterial);
                MeshRenderer r = shape.GetComponentInChildren<MeshRenderer>();
                if (r != null) Destroy(r.sharedMaterial);
            }
            Destroy(shape);
        }
    }
}
