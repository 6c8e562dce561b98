#region INSTRUKTIONEN
// Erzeugt und visualisiert einen Kurvenzug anhand von mehreren Beziérkurven.
#endregion

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Samples bezier into waypoints spaced at least _minWaypointDistance apart. Length,
/// nearest-waypoint and position queries all read that list.
/// </summary>
public class PolyBezier : MonoBehaviour {
    #region EIGENSCHAFTEN

    public bool _visualizeWaypointsInEditor = false; // Visualisiert die Wegpunkte des Kurvenzugs für Testzwecke.

    [HideInInspector] // Hier für Testzwecke veröffentlicht.
    public float t;


    [HideInInspector] // Hier für Testzwecke veröffentlicht.
    public List<Vector3> _waypoints; // Wegpunkte jener Beziérkurven die den Kurvenzug ausmachen.

    float m_length;

    public float _minWaypointDistance = 1f; // Der minimale Abstand zwischen Wegpunkten (oberhalb des bestimmten wird ein Wegpunkt verworfen).

    public BezierComplex bezier = new BezierComplex();

    #endregion

    #region MONO METHODEN
    // Use this for initialization
    void Awake() {
        // Waypoints are built in Awake, so other scripts can query them from their own Start.
        _makeQuidistantWaypoints(); // Erzeuge äquidistante Wegpunkte.
    }

    void Start() {
        if(GetComponent<LineRenderer>()) {
            LineRenderer r = GetComponent<LineRenderer>();

            int numberOfPoints = 300;
            // Integer division picks every n-th waypoint for up to 300 line vertices. For example,
            // 3000 waypoints give a stepping of 10; fewer than 300 give a stepping of 1.
            int stepping = System.Math.Max(1, _waypoints.Count / numberOfPoints);
            int counter = 0;
            r.SetVertexCount(numberOfPoints);
            r.SetWidth(35, 35);

            for (int i = 0; i < _waypoints.Count; i += stepping) {
                if(counter >= numberOfPoints) {
                    break;
                }
                r.SetPosition(counter, _waypoints[i]);
                counter++;
            }
            r.SetVertexCount(counter);
        }
    }

    // Update is called once per frame
    void Update() {
        if(_visualizeWaypointsInEditor) { // Wenn der Kurvenzug visualisiert gewünscht ist...
            _debugDraw(); // ...dann führe eine Linie im Editorfenster zwischen allen Wegpunkten durch.
        }
    }
    #endregion

    /// <summary>
    ///     <para>Visualisiert den Kurvenzug temporär durch eine dünne Linie (nur im Editor zu sehen).</para>
    /// </summary>
    void _debugDraw() {
        for(int i = 0; i < (_waypoints.Count - 1); i++) { // Für alle Wegpunkte...
            Vector3 curr = _waypoints[i]; // ...hole dir den aktuellen Wegpunkt...
            Vector3 next = _waypoints[i + 1]; // ...und hole dir den nächsten Wegpunkt.

            Debug.DrawLine(curr, next, new Color(Random.value, Random.value, Random.value, 1.0f)); // Erzeuge eine Linie im Editor zwischen beiden Wegpunkten. 
        }
    }

    /// <summary>
    /// Linear scan. Ties keep the first index, and an empty list returns 0.
    /// </summary>
    public int _getNearestWaypoint(Vector3 pos) {
        float minDist = float.MaxValue;
        int minIndex = 0;
        for(int i = 0; i < _waypoints.Count; i++) {
            var w = _waypoints[i];
            float dist = Vector3.Distance(w, pos);
            if(dist < minDist) {
                minDist = dist;
                minIndex = i;
            }
        }
        return minIndex;
    }

    /// <summary>
    /// Cached after the first positive result, so later changes to _waypoints are not reflected. A
    /// zero length is recomputed on every call.
    /// </summary>
    public float _length() {
        // If the length was already determined return that value!
        if(m_length > 0) {
            return m_length;
        }
        // Else iterate thru all waypoints and determine the overall length.
        float len = 0;
        for(int i = 0; i < _waypoints.Count - 1; i++) {
            len += Vector3.Distance(_waypoints[i], _waypoints[i + 1]);
        }
        // Store length value for future use.
        m_length = len;
        return m_length;
    }

    /// <summary>
    /// Maps a distance to a waypoint by its share of the total length, clamped to both ends, with
    /// no interpolation. For length 200 with 1000 waypoints, distance 50 gives index 250.
    /// </summary>
    public Vector3 _getPosition(float distance) {
        // Distance p one of total length
        float norm = distance / _length();
        // Determine index in the waypoints array.
        int index = (int)(_waypoints.Count * norm);
        if(index < 0) {
            index = 0;
        }
        if(index > _waypoints.Count - 1) {
            index = _waypoints.Count - 1;
        }
        return _waypoints[index];
    }
    #region API

    /// <summary>
    /// Keeps a sample only once it is at least _minWaypointDistance from the last kept one, so
    /// spacing stays close to uniform. One million samples mean one million GetPointAtTime calls in
    /// Awake.
    /// </summary>
    void _makeQuidistantWaypoints() {
        _waypoints = new List<Vector3>();
        float increase = 1f / 1000000f; // Je kleiner der Wert, umso präziser der Kurvenzug, aber umso mehr Wegpunkte braucht das Objekt.
        for(float t = 0; t <= 1.0f - increase; t += increase) { // Für alle Werte im Intervall von 0 bis 1...
            var curr = bezier.GetPointAtTime(t);

            if(_waypoints.Count == 0) { // Wenn dies der erste Wegpunkt ist...
                _waypoints.Add(curr); // ...hänge ihn in jedem Fall an.
            } else { // Falls dies nicht der erste Wegpunkt ist...
                Vector3 last = _waypoints[_waypoints.Count - 1]; // ...hole dir den letzten Wegpunkt...
                float d = Vector3.Distance(last, curr); // ...bestimme den Abstand zur aktuellen Position...
                if(d >= _minWaypointDistance) { // ...und hänge sie für Abstände größer gleich minWaypointDistance!
                    _waypoints.Add(curr);
                }
            }
        }
    }
    #endregion
}
