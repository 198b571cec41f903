/*
 * Wraps a nested component type that holds an array of Route objects.
 */
using UnityEngine;

public class RouteMgr : MonoBehaviour
{
    public class RouteManager : MonoBehaviour
    {
        public Route[] routes;
    }
}
