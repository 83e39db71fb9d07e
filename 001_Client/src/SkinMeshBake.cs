/*
 * Skins a mesh on the CPU. Each vertex of the source's shared mesh is moved by a weighted blend of
 * up to four bone matrices, each being the bone's current local-to-world transform times its bind
 * pose. The resulting world-space positions replace the target mesh's vertices, and its bounds are
 * then recalculated.
 */
using HitMonster;
using UnityEngine;

public class SkinMeshBake {

    public static void BakeMesh(SkinnedMeshRenderer source, Mesh target)
    {
        BoneWeight[] boneWeights = source.sharedMesh.boneWeights;

        Vector3[] tmpVertices = source.sharedMesh.vertices;

        Matrix4x4[] bindposese = source.sharedMesh.bindposes;

        Transform[] bones = source.bones;

        //源模型有多少个顶点， boneWeights[]里就有相对应数目的权值信息
        int vertexLength = tmpVertices.Length;
        for (int i = 0; i < vertexLength; i++)
        {
            //得到顶点转化后的坐标信息
            tmpVertices[i] = CalculateBoneVector3(ref tmpVertices[i], ref boneWeights[i], ref bindposese, ref bones);                                                                                                       
        }

        // The bounds are recomputed from the new positions because assigning vertices alone leaves
        // the previous bounding box in place.
        target.vertices = tmpVertices;
        target.RecalculateBounds();
    }

    /// <summary>
    /// Skips zero weights. With weights 0.75 and 0.25, the result is three parts the first bone's
    /// transformed point to one part the second's.
    /// </summary>
    static Vector3 CalculateBoneVector3(ref Vector3 vector, ref BoneWeight bw, ref Matrix4x4[] bindposese, ref Transform[] bones)
    {
        Vector3 vv;
        vv = new Vector3();

        if (bw.weight0 > 0)
            vv += (bones[bw.boneIndex0].localToWorldMatrix * bindposese[bw.boneIndex0]).MultiplyPoint3x4(vector) * bw.weight0;

        if (bw.weight1 > 0)
            vv += (bones[bw.boneIndex1].localToWorldMatrix * bindposese[bw.boneIndex1]).MultiplyPoint3x4(vector) * bw.weight1;

        if (bw.weight2 > 0)
            vv += (bones[bw.boneIndex2].localToWorldMatrix * bindposese[bw.boneIndex2]).MultiplyPoint3x4(vector) * bw.weight2;

        if (bw.weight3 > 0)
            vv += (bones[bw.boneIndex3].localToWorldMatrix * bindposese[bw.boneIndex3]).MultiplyPoint3x4(vector) * bw.weight3;

        return vv;
    }
}
