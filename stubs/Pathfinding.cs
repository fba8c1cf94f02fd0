// Stand-in for the A* Pathfinding Project package: with no obstacles, a path is a straight line.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        // A search ends within StartPath.
        public bool IsDone() => true;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            var path = new Path();
            Vector2 from = start;
            Vector2 to = end;
            for (int i = 1; i < Vector2.Distance(from, to); i++)
            {
                path.vectorPath.Add(from + (to - from).normalized * i);
            }
            path.vectorPath.Add(to);
            callback(path);
            return path;
        }
    }
}
