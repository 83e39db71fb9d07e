/*
 * Splits a monster's skinned mesh into flying pieces at start: a coroutine finds the child
 * SkinnedMeshRenderer, collects the bones whose names contain a set of body-part keys, and cuts at
 * each one in turn. CutBone marks the vertices weighted to that bone or any descendant, moves
 * every triangle touching them into a slice, and traces the opening through FindEdge. Both sides
 * get a cap fanned over that loop, built by CreateCombineMesh with UVs from NormalUv. The slice is
 * baked into a separate physics object while the renderer keeps the rest, so each later cut works
 * on what earlier cuts left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HitMonster.Game.Monster;

public class SkinMeshCutter : MonoBehaviour
{
    public MonsterController monsterController;

    public SkinnedMeshRenderer skinMeshRenderer;

    public Material bloodMat;

    void Start()
    {
        StopCoroutine("CutPart");
        StartCoroutine(CutPart());
    }

    IEnumerator CutPart()
    {
        // The public fields are overwritten by the first matching component on this object or its
        // children, so Inspector assignments are replaced; with no renderer the coroutine ends
        // without cutting.
        monsterController = GetComponentInChildren<MonsterController>();
        skinMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();

        if (null == skinMeshRenderer)
        {
            yield break;
        }

        // Initialze SkinMeshRenderer
        yield return new WaitForEndOfFrame();

        // Parallel lists: entry i of cutBonePartInv says whether the cut at cutBonePart[i] is for
        // a Head or Tail key.
        List<Transform> cutBonePart = new List<Transform>();
        List<bool> cutBonePartInv = new List<bool>();

        string[] partKeys = new string[] { "Tail", "Thigh", "UpperArm", "Head", "Pelvis" };
        Transform[] bones = skinMeshRenderer.bones;

        for (int i = 0; i < partKeys.Length; i++)
        {
            for (int j = 0; j < bones.Length; j++)
            {
                // Substring match: every bone whose name contains the key is queued, and a name
                // containing two keys is queued twice.
                if (bones[j].name.IndexOf(partKeys[i]) != -1)
                {
                    cutBonePart.Add(bones[j]);

                    bool inv = partKeys[i] == "Head" || partKeys[i] == "Tail" ? true : false;
                    cutBonePartInv.Add(inv);
                }
            }
            // Yielding once per key and once per cut spreads the work over several frames.
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        // Cuts run in queue order, Tail bones first and Pelvis last; each CutBone reads the
        // renderer's current sharedMesh, so later cuts only see triangles earlier ones left.
        for (int i = 0; i < cutBonePart.Count; i++)
        {
            CutBone(cutBonePart[i], cutBonePartInv[i]);
            yield return new WaitForEndOfFrame();
        }

        // Only the detached slices stay visible after the last cut.
        skinMeshRenderer.gameObject.SetActive(false);
        yield break;
    }

    /// <summary>
    /// True when p is cur itself or any ancestor of it, found by walking up the parent chain until
    /// it runs out.
    /// </summary>
    bool IsParentBone(Transform cur, Transform p)
    {
        if (null == cur)
        {
            return false;
        }

        if (cur == p)
        {
            return true;
        }

        return IsParentBone(cur.parent, p);
    }

    #region 切的另外一半

    /// <summary>
    /// Rescales the UVs so the set spans 0 to 1 on both axes: with x from 0.2 to 0.6 and y from 0.1
    /// to 0.3, the point (0.4, 0.2) becomes (0.5, 0.5).
    /// </summary>
    Dictionary<int, Vector2> NormalUv(Dictionary<int, Vector2> uvs)
    {
        Vector4 minMax = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
        foreach (var item in uvs)
        {
            if (item.Value.x < minMax.x)
            {
                minMax.x = item.Value.x;
            }

            if (item.Value.x > minMax.z)
            {
                minMax.z = item.Value.x;
            }

            if (item.Value.y < minMax.y)
            {
                minMax.y = item.Value.y;
            }

            if (item.Value.y > minMax.w)
            {
                minMax.w = item.Value.y;
            }
        }

        // z and w now hold the width and height of the bounding box instead of its maximum corner.
        minMax.z -= minMax.x;
        minMax.w -= minMax.y;

        Dictionary<int, Vector2> newUvs = new Dictionary<int, Vector2>();
        foreach (var item in uvs)
        {
            newUvs.Add(item.Key, new Vector2((item.Value.x - minMax.x) / minMax.z, (item.Value.y - minMax.y) / minMax.w));
        }

        return newUvs;
    }

    /// <summary>
    /// Copies per-vertex data, skin weights and bind poses into a new mesh with every triangle
    /// merged into one submesh; the uv2 and colour channels are copied only when present.
    /// </summary>
    private Mesh CloneMesh(Mesh oldMesh)
    {
        Mesh mesh = new Mesh();

        mesh.SetVertices(new List<Vector3>(oldMesh.vertices));
        mesh.SetUVs(0, new List<Vector2>(oldMesh.uv));
        if (oldMesh.uv2.Length != 0)
        {
            mesh.SetUVs(1, new List<Vector2>(oldMesh.uv2));
        }
        if (oldMesh.colors.Length != 0)
        {
            mesh.SetColors(new List<Color>(oldMesh.colors));
        }
        mesh.SetNormals(new List<Vector3>(oldMesh.normals));
        mesh.SetTangents(new List<Vector4>(oldMesh.tangents));
        mesh.boneWeights = oldMesh.boneWeights;
        mesh.bindposes = oldMesh.bindposes;

        mesh.subMeshCount = 1;
        mesh.SetTriangles(oldMesh.triangles, 0);

        mesh.RecalculateBounds();

        return mesh;
    }

    /// <summary>
    /// Spawns an unskinned copy of the renderer's current shared mesh at the renderer's pose, as a
    /// physics body pushed along negative X; the renderer itself is left unchanged.
    /// </summary>
    public void CloneBone(Transform cutBone, bool inv)
    {
        if (null == cutBone)
        {
            return;
        }

        if (null == skinMeshRenderer)
        {
            return;
        }

        //precondition
        //1. The oldMesh is the cuting skinRender in the unity
        Mesh oldMesh = skinMeshRenderer.sharedMesh;

        //Create a new object, use oldObj and oldMesh, to seprate the skin
        GameObject silceObj = new GameObject($"{skinMeshRenderer.name}_{cutBone.name}");
        silceObj.transform.SetPositionAndRotation(skinMeshRenderer.transform.position, skinMeshRenderer.transform.rotation);
        var meshRender = silceObj.AddComponent<MeshRenderer>();
        meshRender.sharedMaterials = new Material[] { skinMeshRenderer.sharedMaterials[0] };
        var meshFilter = silceObj.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = Instantiate(skinMeshRenderer.sharedMesh);

        var rigdbody = silceObj.AddComponent<Rigidbody>();
        rigdbody.AddForce(Vector3.left * 50);

        var meshCollider = silceObj.AddComponent<MeshCollider>();
        meshCollider.convex = true;
    }

    /// 取得第二個的mesh、
    /// @param triangles： the index of old mesh's vertices
    /// @param linkIndexs:  the index of old mesh's vertices
    /// @param linkTriangles: the refer to the index of linkIndexs
    /// @param linkUvDict: how to calc the uv
    Mesh CreateCombineMesh(Mesh oldMesh, List<int> triangles, List<int> linkIndexs, int[] linkTriangles, Dictionary<int, Vector2> linkUvDict, bool inventLinkTriangles = false)
    {
        //vertices
        Vector3[] oldMeshVertices = oldMesh.vertices;
        // Builds one side of a cut from two parts. First come the unique vertices of triangles,
        // compacted and renumbered. Then comes a second copy of each linkIndexs vertex carrying
        // its cap UV from linkUvDict, so the cap does not share UVs with the surface. Every old
        // vertex used must have uv, normal, tangent and bone-weight entries, since those arrays
        // are indexed directly.
        Vector2[] oldMeshUVs = oldMesh.uv;
        Vector2[] oldMeshUV2s = oldMesh.uv2;
        Color[] oldMeshColors = oldMesh.colors;
        Vector3[] oldMeshNormals = oldMesh.normals;
        Vector4[] oldMeshTangents = oldMesh.tangents;
        BoneWeight[] oldMeshBoneWeights = oldMesh.boneWeights;

        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector2> uv2s = new List<Vector2>();
        List<Color> colors = new List<Color>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector4> tangents = new List<Vector4>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();

        //Calc results triangle
        List<int> combineTriangle = new List<int>(new HashSet<int>(triangles));
        //Trangles index:index
        Dictionary<int, int> triangleToIndex = new Dictionary<int, int>();
        // The HashSet drops repeated indices, and its order does not matter because
        // triangleToIndex records where each old index landed: triangles [7,3,9, 3,9,4] yield four
        // vertices, numbered 0..3 in whatever order the set gives.
        for (int i = 0, count = combineTriangle.Count; i < count; i++)
        {
            int index = combineTriangle[i];

            vertices.Add(oldMeshVertices[index]);
            uvs.Add(oldMeshUVs[index]);
            if (oldMeshUV2s.Length != 0)
            {
                uv2s.Add(oldMeshUV2s[index]);
            }
            if (oldMeshColors.Length != 0)
            {
                colors.Add(oldMeshColors[index]);
            }
            normals.Add(oldMeshNormals[index]);
            tangents.Add(oldMeshTangents[index]);
            boneWeights.Add(oldMeshBoneWeights[index]);

            triangleToIndex.Add(index, i);
        }

        //Combine linkTriangle
        int triangleCount = triangles.Count + linkTriangles.Length;
        int[] vertextIndexs = new int[triangleCount];
        for (int i = 0; i < triangles.Count; i++)
        {
            vertextIndexs[i] = triangleToIndex[triangles[i]];
        }

        //Do linkIndex to vertices
        int index0 = vertices.Count;
        // Cap indices are offset by index0, the first slot after the surface vertices, where the
        // loop copies are appended below in linkIndexs order; linkTriangles must therefore index
        // into linkIndexs.
        for (int i = 0; i < linkTriangles.Length; i++)
        {
            // Inverting writes the cap indices back to front into the tail, which reverses each
            // triangle's vertex order and flips the cap's facing: with 6 surface indices and cap
            // (0,1,2), slots 6..8 get index0+2, index0+1, index0.
            if (inventLinkTriangles)
            {
                vertextIndexs[triangleCount - 1 - i] = index0 + linkTriangles[i];
            }
            else
            {
                vertextIndexs[triangles.Count + i] = index0 + linkTriangles[i];
            }
        }

        foreach (var item in linkIndexs)
        {
            vertices.Add(oldMeshVertices[item]);
            uvs.Add(linkUvDict[item]);
            if (oldMeshUV2s.Length != 0)
            {
                // The uv2 channel of cap vertices also receives the normalised cap UV, not the
                // original uv2.
                uv2s.Add(linkUvDict[item]);
            }
            if (oldMeshColors.Length != 0)
            {
                colors.Add(oldMeshColors[item]);
            }
            normals.Add(oldMeshNormals[item]);
            tangents.Add(oldMeshTangents[item]);
            boneWeights.Add(oldMeshBoneWeights[item]);
        }

        //Create a new mesh
        Mesh mesh = new Mesh();

        mesh.SetVertices(vertices);
        mesh.SetUVs(0, uvs);
        if (uv2s.Count != 0)
        {
            mesh.SetUVs(1, uv2s);
        }
        if (colors.Count != 0)
        {
            mesh.SetColors(colors);
        }
        mesh.SetNormals(normals);
        mesh.SetTangents(tangents);
        mesh.boneWeights = boneWeights.ToArray();
        // Bind poses are shared unchanged because bone indices in the copied weights still refer
        // to the renderer's bone array.
        mesh.bindposes = oldMesh.bindposes;

        mesh.subMeshCount = 1;
        mesh.SetTriangles(vertextIndexs, 0);

        mesh.RecalculateBounds();

        return mesh;
    }

    /// <summary>
    /// Requires cutBone to be one of the renderer's bones, since its index selects the bind pose
    /// used to flatten the opening.
    /// </summary>
    public void CutBone(Transform cutBone, bool inv)
    {
        if (null == cutBone)
        {
            return;
        }

        if (null == skinMeshRenderer)
        {
            return;
        }

        //find all child bone that had parent:cutBone
        Transform[] oldBones = skinMeshRenderer.bones;
        Vector3[] oldVertices = skinMeshRenderer.sharedMesh.vertices;
        BoneWeight[] oldBoneWeights = skinMeshRenderer.sharedMesh.boneWeights;
        int[] oldTriangles = skinMeshRenderer.sharedMesh.triangles;

        int cutBoneIndex = System.Array.IndexOf<Transform>(oldBones, cutBone);
        Matrix4x4 bindPos = skinMeshRenderer.sharedMesh.bindposes[cutBoneIndex];

        int bonesLength = oldBones.Length;

        HashSet<int> cutBoneSet = new HashSet<int>();
        // cutBoneSet collects the indices of the cut bone and of every descendant found in the
        // bones array.
        for (int i = 0; i < bonesLength; i++)
        {
            Transform item = oldBones[i];
            if (IsParentBone(item, cutBone))
            {
                cutBoneSet.Add(i);
            }
        }

        //which point should be cut off
        HashSet<int> cutVertexSet = new HashSet<int>();
        bonesLength = oldBoneWeights.Length;
        for (int i = 0; i < bonesLength; i++)
        {
            BoneWeight boneWeight = oldBoneWeights[i];
            // A vertex goes with the cut if any of its four influences has positive weight on such
            // a bone, however small.
            if ((boneWeight.weight0 > 0 && cutBoneSet.Contains(boneWeight.boneIndex0)) || (boneWeight.weight1 > 0 && cutBoneSet.Contains(boneWeight.boneIndex1)) || (boneWeight.weight2 > 0 && cutBoneSet.Contains(boneWeight.boneIndex2)) || (boneWeight.weight3 > 0 && cutBoneSet.Contains(boneWeight.boneIndex3)))
            {
                cutVertexSet.Add(i);
            }
        }

        //Check triangle : should we cut this triangle off
        List<int> newMeshTrangles = new List<int>();
        List<int> oldMeshTrangles = new List<int>();

        FindEdge findEdge = new FindEdge(oldVertices);

        List<int> v = new List<int>();
        bonesLength = oldTriangles.Length;
        // oldMeshTrangles collects the slice's triangles and newMeshTrangles the body's. A
        // triangle stays on the body only if all three vertices are kept. When exactly two are
        // kept, their edge lies on the opening and is handed to findEdge.
        for (int i = 0; i < bonesLength; i += 3)
        {
            //Find the cut off [v], after removed points from triangle
            v.Clear();
            if (!cutVertexSet.Contains(oldTriangles[i]))
            {
                v.Add(oldTriangles[i]);
            }
            if (!cutVertexSet.Contains(oldTriangles[i + 1]))
            {
                v.Add(oldTriangles[i + 1]);
            }
            if (!cutVertexSet.Contains(oldTriangles[i + 2]))
            {
                v.Add(oldTriangles[i + 2]);
            }

            //some triangle should move.
            if (v.Count < 3)
            {
                oldMeshTrangles.Add(oldTriangles[i]);
                oldMeshTrangles.Add(oldTriangles[i + 1]);
                oldMeshTrangles.Add(oldTriangles[i + 2]);

                if (v.Count == 2)
                {
                    findEdge.AddSegment(v[0], v[1]);
                }
            }
            else
            {
                newMeshTrangles.Add(oldTriangles[i]);
                newMeshTrangles.Add(oldTriangles[i + 1]);
                newMeshTrangles.Add(oldTriangles[i + 2]);
            }
        }

        findEdge.RemoveRepeatIndex();
        List<int> maxLoop = findEdge.GetMaxLoop();

        //Calc (bone worldPos) -> local -> inv -> to ori.World
        List<Vector3> cutResultVertices = new List<Vector3>(); //faceVector
        Dictionary<int, Vector2> linkUvDict = new Dictionary<int, Vector2>(); //index : uvValue

        // maxLoop is used as an ordered ring of original vertex indices around the opening, and
        // its entries must be distinct because they key linkUvDict.
        foreach (var item in maxLoop)
        {
            // The bind pose maps each loop vertex from mesh space into the cut bone's local space;
            // its x and y there serve as planar cap UVs before NormalUv scales them to 0..1.
            Vector3 p = bindPos.MultiplyPoint3x4(oldVertices[item]);
            cutResultVertices.Add(p); //Oprigin get v.
            linkUvDict.Add(item, new Vector2(p.x, p.y));
        }
        linkUvDict = NormalUv(linkUvDict);

        //Orignal mesh
        int[] triangle = Triangulator.TriangulateConvexPolygon(cutResultVertices).ToArray();

        // triangle holds a fan over the loop positions, n-2 triangles for n loop vertices, valid
        // as a cap only while the loop is convex. oldMesh is kept so the renderer can be reset to
        // it after the slice is baked.
        Mesh oldMesh = skinMeshRenderer.sharedMesh;

        //create obj:cutBone.name , get mesh and the link mesh
        GameObject silceObj = new GameObject($"{skinMeshRenderer.name}_{cutBone.name}");
        // The slice starts one unit above the renderer and shows only the first material, matching
        // the single submesh built for it.
        silceObj.transform.SetPositionAndRotation(skinMeshRenderer.transform.position + new Vector3(0, 1, 0), skinMeshRenderer.transform.rotation);
        var meshRender = silceObj.AddComponent<MeshRenderer>();
        meshRender.sharedMaterials = new Material[] { skinMeshRenderer.sharedMaterials[0] };
        var meshFilter = silceObj.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = new Mesh();

        //Create a new mesh for silce
        skinMeshRenderer.sharedMesh = CreateCombineMesh(oldMesh, oldMeshTrangles, maxLoop, triangle, linkUvDict, !inv);
        // BakeMesh snapshots the skinned slice in the renderer's current pose into the filter's
        // mesh, and the temporary skinned version is destroyed right after.
        skinMeshRenderer.BakeMesh(meshFilter.sharedMesh);
        Destroy(skinMeshRenderer.sharedMesh);

        //Create a new mesh for ori, the silced is unusable
        skinMeshRenderer.sharedMesh = oldMesh;
        // The body's cap is never inverted while the slice uses !inv, so Head and Tail slices keep
        // the fan's winding and other slices get it flipped.
        skinMeshRenderer.sharedMesh = CreateCombineMesh(oldMesh, newMeshTrangles, maxLoop, triangle, linkUvDict, false);
        // Materials are cut to the first one because the rebuilt mesh has a single submesh.
        skinMeshRenderer.sharedMaterials = new Material[] { skinMeshRenderer.sharedMaterials[0] };

        if (cutBone.name.IndexOf("Pelvis") != -1)
        {
            var rigdbody = silceObj.AddComponent<Rigidbody>();
            rigdbody.AddForce(Vector3.one * 1000);
        }
        else
        {
            // Pelvis slices get a force of 1000 on each axis; others get an integer force from 70
            // to 99, since the int overload of Random.Range excludes its maximum.
            float f = UnityEngine.Random.Range(70, 100);
            var rigdbody = silceObj.AddComponent<Rigidbody>();
            rigdbody.AddForce(Vector3.one * f);
        }

        // Unity needs a convex MeshCollider on a non-kinematic Rigidbody, hence the flag.
        var meshCollider = silceObj.AddComponent<MeshCollider>();
        meshCollider.convex = true;
    }
    #endregion
}

/// <summary>
/// Offers two ways to index a polygon: a static fan that only looks at the point count, and ear
/// clipping over stored points treated as 2D in x and y.
/// </summary>
public class Triangulator
{
    private List<Vector3> m_points = new List<Vector3>();

    public Triangulator(List<Vector3> points)
    {
        m_points = new List<Vector3>(points);
    }

    /// <summary>
    /// Fans from vertex 0 with triangles (0,i-1,i), so 5 points give (0,1,2),(0,2,3),(0,3,4) and
    /// fewer than three give an empty list. Positions are never read, so the result suits only
    /// convex outlines given in order.
    /// </summary>
    public static List<int> TriangulateConvexPolygon(List<Vector3> convexHullpoints)
    {
        //在呼叫的時候 Vector3 isn't Vector2
        List<int> indices = new List<int>();

        for (int i = 2; i < convexHullpoints.Count; ++i)
        {
            indices.Add(0);
            indices.Add(i - 1);
            indices.Add(i);
        }

        return indices;
    }

    public int[] Triangulate()
    {
        List<int> indices = new List<int>();

        int n = m_points.Count;
        if (n < 3)
            return indices.ToArray();

        // V lists the remaining vertices in counter-clockwise order: as given when Area is
        // positive, reversed otherwise.
        int[] V = new int[n];
        if (Area() > 0)
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }

        int nv = n;

        int count = 2 * nv; // warnning to inv model;
        
        int triCount = 0;

        int mV = nv - 1;
        while (nv > 2)
        {
            // count allows 2*nv tries without finding an ear; running out stops the loop and
            // returns the triangles found so far, so a bad outline cannot spin forever.
            if ((count--) <= 0)
            {
                //error
                return indices.ToArray();
            }

            // u, mV and w are three consecutive slots of V, each wrapped to 0 at nv, so the window
            // moves around the ring one slot per try.
            int u = mV;
            if (nv <= u)
                u = 0;
            mV = u + 1;
            if (nv <= mV)
                mV = 0;
            int w = mV + 1;
            if (nv <= w)
                w = 0;

            if (this.Snip(u, mV, w, nv, V))
            {
                int a = V[u];
                int b = V[mV];
                int c = V[w];

                indices.Add(a);
                indices.Add(b);
                indices.Add(c);

                triCount++;

                // Clipping removes the middle vertex by shifting later slots down, and the try
                // budget resets for the smaller ring.
                int s = mV;
                int t = mV + 1;
                for (; t < nv; s++, t++)
                {
                    V[s] = V[t];
                }
                nv--;
                count = 2 * nv;
            }
        }

        // Reversing the whole list flips each triangle's winding from counter-clockwise to
        // clockwise in XY.
        indices.Reverse();
        return indices.ToArray();
    }

    /// <summary>
    /// Shoelace formula on x and y, positive for a counter-clockwise outline: the unit square
    /// (0,0),(1,0),(1,1),(0,1) gives 1.
    /// </summary>
    private float Area()
    {
        int n = m_points.Count;
        float A = 0.0f;
        for (int p = n - 1, q = 0; q < n; p = q++)
        {
            Vector3 pval = m_points[p];
            Vector3 qval = m_points[q];
            A += pval.x * qval.y - qval.x * pval.y;
        }
        return (A * 0.5f);
    }
    /// <summary>
    /// An ear must turn left, with a cross product of at least Epsilon, which rejects reflex and
    /// collinear corners, and it must contain no other remaining vertex.
    /// </summary>
    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector3 A = m_points[V[u]];
        Vector3 B = m_points[V[v]];
        Vector3 C = m_points[V[w]];
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;
        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;
            Vector3 Point = m_points[V[p]];
            if (InsideTriangle(A, B, C, Point))
                return false;
        }
        return true;
    }

    /// <summary>
    /// P counts as inside when it lies on the inner side of all three edges of the
    /// counter-clockwise triangle ABC; points on an edge count as inside.
    /// </summary>
    private bool InsideTriangle(Vector3 A, Vector3 B, Vector3 C, Vector3 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;
        
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
