/*
 * Steers a Rigidbody2D toward target along paths from the Pathfinding Seeker. Start schedules
 * UpdatePath every 0.5 s, and UpdatePath asks for a new path only once the previous request has
 * finished. OnPathComplete keeps only error-free paths and restarts them at waypoint 0. Update
 * pushes toward the current waypoint and moves to the next one once within nextWayPointDistance.
 */
using UnityEngine;
using Pathfinding;

public class EnemyAI : MonoBehaviour
{
    public Transform target;
    public float speed = 200f;
    public float nextWayPointDistance = 3f;

    Path path;
    int currentWaypoint = 0;
    bool reachEndOfPath = false;

    Seeker seeker;
    Rigidbody2D rib;

    void Start()
    {
        seeker = GetComponent<Seeker>();
        rib = GetComponent<Rigidbody2D>();
        InvokeRepeating("UpdatePath", 0f, 0.5f);
    }

    void UpdatePath()
    {
        if (seeker.IsDone())
        {
            seeker.StartPath(rib.position, target.position, OnPathComplete);
        }
    }

    void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }
    void Update()
    {
        if (path == null)
        {
            return;
        }
        if (currentWaypoint >= path.vectorPath.Count)
        {
            reachEndOfPath = true;
            return;
        }
        else
        {
            reachEndOfPath = false;
        }
        // The force is scaled by deltaTime, so at speed 200 and 60 fps each frame adds about 3.3
        // units of force.
        Vector2 direction = ((Vector2)path.vectorPath[currentWaypoint] - rib.position).normalized;
        Vector2 force = direction * speed * Time.deltaTime;
        rib.AddForce(force);

        // Next Waypoint
        float distance = Vector2.Distance(rib.position, path.vectorPath[currentWaypoint]);
        if (distance < nextWayPointDistance)
        {
            currentWaypoint++;
        }

    }
}
