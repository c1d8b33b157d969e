/*
 * Builds a four-corner diamond mesh and wraps it in a GameObject with a mesh filter, renderer and
 * collider. CreateDiamondPlaneGameObject first checks the static mesh cache, then tries the mesh
 * asset at DiamondPlaneFileName, and builds the mesh in code only when that load yields nothing,
 * storing the built mesh in the cache. LoadTilePlaneMesh keeps its own lazily built copy, apart
 * from that cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource resource (mesh/material) generator utility
/// </summary>
public class ResourceUtil
{
    /// <summary>
    /// Static state, so a cached mesh is shared by all callers.
    /// </summary>
    private static Dictionary<string, Mesh> meshes = new Dictionary<string, Mesh>();
    private static Dictionary<EditorMaterialType, Material> materials = new Dictionary<EditorMaterialType, Material>();
    private static readonly string DiamondPlaneName = "DiamondPlane";
    private static readonly string DiamondPlaneFileName = "Assets/Resources/Editor/Resources/DiamondPlane.mesh";

    private const float MaxAlpha = 0.5f;

    public static GameObject CreateDiamondPlaneGameObject(EditorMaterialType materialType)
    {
        GameObject go = new GameObject();

        Mesh tileMesh = null;
        if (meshes.ContainsKey(DiamondPlaneName))
        {
            tileMesh = meshes[DiamondPlaneName];
        }

        if (tileMesh == null)
        {
            tileMesh = LoadDiamondPlaneMesh();
            if (tileMesh == null)
            {
                tileMesh = CreateDiamondPlane();
                meshes[DiamondPlaneName] = tileMesh;
            }
        }

        if (go.GetComponent<MeshFilter>() == null)
        {
            go.AddComponent<MeshFilter>();
        }

        go.GetComponent<MeshFilter>().mesh = tileMesh;

        if (go.GetComponent<MeshRenderer>() == null)
        {
            go.AddComponent<MeshRenderer>();
        }

        go.GetComponent<MeshRenderer>().material = CreateEditorMaterial(materialType);

        if (go.GetComponent<MeshCollider>() == null)
        {
            go.AddComponent<MeshCollider>();
        }

        return go;
    }

    public static Mesh LoadDiamondPlaneMesh()
    {
        // The `as` cast yields null when nothing loads from the path or the asset is not a Mesh,
        // and the caller then falls back to CreateDiamondPlane.
        Mesh mesh = UnityEngine.Resources.LoadAssetAtPath(DiamondPlaneFileName, typeof(Mesh)) as Mesh;

        return mesh;
    }

    private static Mesh sharedPlaneMesh = null;

    public static Mesh LoadTilePlaneMesh()
    {
        if (sharedPlaneMesh == null)
        {
            sharedPlaneMesh = CreateDiamondPlane();
        }

        return sharedPlaneMesh;
    }

    public static Mesh CreateDiamondPlane()
    {
        Mesh mesh = new Mesh();
        mesh.name = DiamondPlaneName;

        // Left, top, right and bottom corners in the XY plane. The diamond is 128 units wide (-64
        // to 64) and 82 tall (0 to 82), with its side corners at half height.
        Vector3[] vertices = new Vector3[]
        {
            new Vector3(-64, 41f, 0),
            new Vector3(0, 82f, 0),
            new Vector3(64, 41f, 0),
            new Vector3(0, 0, 0),
        };

        mesh.vertices = vertices;
        // Two triangles split the diamond along its left-right diagonal: left-top-right and
        // left-right-bottom.
        mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh.Optimize();

        return mesh;
    }

    public static Material CreateEditorMaterial(EditorMaterialType materialType)
    {
        return null;
    }
}
