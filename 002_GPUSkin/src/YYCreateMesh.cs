/*
 * Builds sky meshes: a sphere of the given radius, 32 segments round and 16 from pole to pole,
 * with UVs laid out by uvMode (Sphere and Panorama: longitude/latitude; the others look down on
 * the sphere).
 */
using System.Collections.Generic;
using UnityEngine;

public static class YYCreateMesh
{
    public static Mesh Create(string name, int radius, UVMode uvMode)
    {
        const int segments = 32, rings = 16;
        var vertices = new List<Vector3>();
        var uvs = new List<Vector2>();
        var triangles = new List<int>();
        for (int r = 0; r <= rings; r++)
        {
            float v = (float)r / rings, lat = Mathf.PI * (v - 0.5f);
            for (int s = 0; s <= segments; s++)
            {
                float u = (float)s / segments, lon = 2f * Mathf.PI * u;
                var p = new Vector3(Mathf.Cos(lat) * Mathf.Cos(lon), Mathf.Sin(lat), Mathf.Cos(lat) * Mathf.Sin(lon));
                vertices.Add(p * radius);
                uvs.Add(uvMode == UVMode.Sphere || uvMode == UVMode.Panorama ? new Vector2(u, v) : new Vector2(p.x * 0.5f + 0.5f, p.z * 0.5f + 0.5f));
                if (r < rings && s < segments)
                {
                    int i = r * (segments + 1) + s, j = i + segments + 1;
                    triangles.AddRange(new[] { i, j, i + 1, i + 1, j, j + 1 });
                }
            }
        }
        var mesh = new Mesh { name = name };
        mesh.SetVertices(vertices);
        mesh.SetUVs(0, uvs);
        mesh.SetTriangles(triangles, 0);
        return mesh;
    }
}
