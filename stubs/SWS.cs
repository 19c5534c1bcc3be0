// Stand-in for Simple Waypoint System (SWS), outside code that isn't served here: paths of waypoints,
// listed by name, and movers that walk an object along a path's points a little each frame.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public static class WaypointManager
    {
        public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
    }

    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        void Start()
        {
            WaypointManager.Paths[name] = this;
        }

        // The waypoints' positions; local: from the path's own position.
        public Vector3[] GetPathPoints(bool local = false) =>
            waypoints.Select(w => local ? w.position - transform.position : w.position).ToArray();
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public PathMode pathMode;
        public float speed = 5;
        int next = -1; // the point it walks to; -1 while it stands

        public void StartMove()
        {
            transform.position = pathContainer.GetPathPoints()[0];
            next = 1;
        }

        public void Stop()
        {
            next = -1;
        }

        protected void Update()
        {
            if (next < 0) return;
            var points = pathContainer.GetPathPoints();
            if (next >= points.Length)
            {
                next = -1;
                return;
            }
            var way = points[next] - transform.position;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                transform.position = points[next];
                next++;
            }
            else
            {
                transform.position = transform.position + way * (step / way.magnitude);
            }
        }
    }

    // The real one walks a bezier curve; this one walks its path's points as splineMove does.
    public class bezierMove : splineMove
    {
    }
}
