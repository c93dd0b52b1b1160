/*
 * Builds a drawn stroke point by point, keeping a LineRenderer and an EdgeCollider2D in step with
 * the same list of points.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Line : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public EdgeCollider2D edgeCol;

    List<Vector2> points;
    
    public void UpdateLine(Vector2 mousePos)
    {
        // The first call creates the list and places the starting point with no distance check.
        if(points == null)
        {
            points = new List<Vector2>();
            SetPoint(mousePos);
            return;
        }

        // Points closer than 0.1 units to the last one are dropped, which keeps the point count
        // down on slow drags.
        if(Vector2.Distance(points.Last(), mousePos) > 0.1f)
        {
            SetPoint(mousePos);
        }
    }

    void SetPoint(Vector2 point)
    {
        points.Add(point);

       lineRenderer.positionCount = points.Count;
       lineRenderer.SetPosition(points.Count - 1 , point);
        // The whole list is copied into the collider each time, once it has at least two points.
        if(points.Count > 1)
        {
            edgeCol.points=points.ToArray();
        }
    }
}
