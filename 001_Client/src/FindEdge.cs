/*
 * Treats mesh vertices as an undirected graph and finds the longest closed loop of edges through
 * it. AddSegment stores each edge in both endpoints' adjacency lists along with its length.
 * RemoveRepeatIndex then folds keys that share a position into one, so separately indexed copies
 * of a point join up. GetMaxLoop resets the search fields that the recursive Find calls share,
 * then runs a backtracking depth-first search from each key not yet reached. It keeps the vertex
 * path whose loop back to its start is longest.
 */
using System.Collections.Generic;
using UnityEngine;

public class FindEdge{
    /// <summary>
    /// One adjacency entry: the neighbour's vertex index and the edge length. RemoveRepeatIndex
    /// rewrites the index in place.
    /// </summary>
    class Item{
        public int index;
        public float distance;
        public Item(int index,float distance){
            this.index = index;
            this.distance = distance;
        }
    }
    private Vector3[] vertices;
    private Dictionary<int, List<FindEdge.Item>> linkDict;
    private List<int> path;
    private HashSet<int> pathSet;
    /// <summary>
    /// Every key reached by any search; GetMaxLoop skips start keys already in it.
    /// </summary>
    private HashSet<int> pathSetHistory;
    private List<int> result;
    private float resultLength;
    private float curLength;
    private int startIndex;
    public FindEdge(Vector3[] vertices){
        this.vertices = vertices;
        linkDict = new Dictionary<int, List<Item>>();
    }

    public void AddSegment(int p1,int p2){
        float distance = Vector3.Distance(vertices[p1], vertices[p2]);
        if(linkDict.ContainsKey(p1)){
            linkDict[p1].Add(new Item(p2,distance));
        }else{
            linkDict.Add(p1, new List<Item>(){new Item(p2, distance)});
        }

        if(linkDict.ContainsKey(p2)){
            linkDict[p2].Add(new Item(p1,distance));
        }else{
            linkDict.Add(p2,new List<Item>(){new Item(p1, distance)});
        }
    }
    public void RemoveRepeatIndex(){
        List<int> keys = new List<int>();
        foreach (var key in linkDict)
        {
            keys.Add(key.Key);
        }
        Dictionary<int, int> replaceDict = new Dictionary<int, int>();
        // Keys whose positions compare equal under Unity's approximate Vector3 equality map to the
        // earliest such key. If keys a, b and c share a point, the map gets b->a and c->a; c is
        // never mapped to b because it is already in the map.
        for (int i = 0, count = keys.Count; i < count - 1; i++)
        {
            for (int j = i + 1; j < count; j++)
            {
                int index1 = keys[i];
                int index2 = keys[j];
                if (vertices[index1] == vertices[index2] && !replaceDict.ContainsKey(index2))
                {
                    replaceDict.Add(index2, index1);
                }
            }
        }
        foreach (var item in linkDict)
        {
            foreach (var value in item.Value)
            {
                if (replaceDict.ContainsKey(value.index))
                {
                    value.index = replaceDict[value.index];
                }
            }
            // Neighbour indices are redirected before the list is moved, so entries appended to
            // the surviving key already point at surviving keys. The duplicate key stays in the
            // dictionary with an empty list.
            if (replaceDict.ContainsKey(item.Key))
            {
                linkDict[replaceDict[item.Key]].AddRange(item.Value);
                item.Value.Clear();
            }
        }
    }
    public List<int> GetMaxLoop(){
        path = new List<int>();
        pathSet = new HashSet<int>();
        pathSetHistory = new HashSet<int>();
        result = new List<int>();
        curLength = 0;
        resultLength = 0;

        foreach (var node in linkDict)
        {
            if (!pathSetHistory.Contains(node.Key))
            {
                startIndex = node.Key;
                Find(node.Key);
            }
        }
        return result;
    }
    private void Find(int v){
        path.Add(v);
        pathSet.Add(v);
        pathSetHistory.Add(v);
        foreach (var node in linkDict[v])
        {
            curLength += node.distance;
            // Reaching the start key closes a loop, and the path lists each vertex once without
            // repeating the start. The edge back to the previous vertex is not excluded, so a
            // single edge out and back also counts, with twice its length.
            if (node.index == startIndex)
            {
                if (curLength > resultLength)
                {
                    result.Clear();
                    result.AddRange(path);
                    resultLength = curLength;
                }
            }
            else if(!pathSet.Contains(node.index))
            {
                Find(node.index);
            }
            // Removes this edge's length after exploring it, so the next neighbour starts from the
            // same running total.
            curLength -= node.distance;
        }
        path.RemoveAt(path.Count - 1);
        // Leaves pathSetHistory untouched, so vertices reached here are never used as later start
        // keys.
        pathSet.Remove(v);
    }
}
