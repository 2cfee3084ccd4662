/*
 * Collects vertex data in parallel lists that callers fill directly, then turns them into a Unity
 * Mesh. GetBounds measures the collected vertices, and CreateMesh copies them out and empties
 * every list, so one builder can be reused for the next mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshBuilder
{
    private List<Vector3> m_Vertices = new List<Vector3>();
    private List<int> m_Triangles = new List<int>();
    private List<Vector3> m_Normals = new List<Vector3>();
    private List<Vector4> m_Tangents = new List<Vector4>();
    private List<Vector2> m_UVs = new List<Vector2>();
    private List<Color> m_Colors = new List<Color>();

    public List<Vector3> Vertices { get { return this.m_Vertices; } }
    public List<int> Triangles { get { return this.m_Triangles; } }
    public List<Vector3> Normals { get { return this.m_Normals; } }
    public List<Vector4> Tangents { get { return this.m_Tangents; } }
    public List<Vector2> UVs { get { return this.m_UVs; } }
    public List<Color> Colors { get { return this.m_Colors; } }

    /// <summary>
    /// Axis-aligned min and max over all vertices, seeded from the first vertex. With no vertices
    /// it returns a default Bounds of zero size at the origin.
    /// </summary>
    public Bounds GetBounds()
    {
        Bounds bounds = new Bounds();
        if (this.m_Vertices.Count > 0)
        {
            bounds.min = this.m_Vertices[0];
            bounds.max = this.m_Vertices[0];
            foreach (Vector3 vertex in this.m_Vertices)
            {
                Vector3 min = bounds.min;
                Vector3 max = bounds.max;
                if (vertex.x < min.x)
                {
                    min.x = vertex.x;
                }
                if (vertex.y < min.y)
                {
                    min.y = vertex.y;
                }
                if (vertex.z < min.z)
                {
                    min.z = vertex.z;
                }
                if (vertex.x > max.x)
                {
                    max.x = vertex.x;
                }
                if (vertex.y > max.y)
                {
                    max.y = vertex.y;
                }
                if (vertex.z > max.z)
                {
                    max.z = vertex.z;
                }
                bounds.min = min;
                bounds.max = max;
            }
        }
        return bounds;
    }

    // 创建出Mesh网格
    public Mesh CreateMesh()
    {
        Mesh mesh = new Mesh();
        mesh.name = "Dynamic";
        // Vertices are set before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        mesh.vertices = this.m_Vertices.ToArray();
        mesh.triangles = this.m_Triangles.ToArray();
        // An optional channel is copied only when its count matches the vertex count; otherwise
        // the mesh simply lacks that channel, so a partly filled list is dropped without error.
        if (this.m_Normals.Count == this.m_Vertices.Count)
        {
            mesh.normals = this.m_Normals.ToArray();
        }
        if (this.m_Tangents.Count == this.m_Vertices.Count)
        {
            mesh.tangents = this.m_Tangents.ToArray();
        }
        if (this.m_UVs.Count == this.m_Vertices.Count)
        {
            mesh.uv = this.m_UVs.ToArray();
        }
        if (this.m_Colors.Count == this.m_Vertices.Count)
        {
            mesh.colors = this.m_Colors.ToArray();
        }

        this.m_Vertices.Clear();
        this.m_Triangles.Clear();
        this.m_Normals.Clear();
        this.m_Tangents.Clear();
        this.m_UVs.Clear();
        this.m_Colors.Clear();

        mesh.RecalculateBounds();
        return mesh;
    }
}
