/*
 * Gizmo helpers: a circle drawn as a polygon of segments around an axis, and a line ending in an
 * arrowhead.
 */
using System.Linq;
using UnityEngine;

namespace PigeonCoopToolkit.Utillities
{
	public static class GizmosExtra
	{
		public static void GizmosDrawCircle(Vector3 position, Vector3 up, float size, int divisions)
        {
		    var axisRight = Quaternion.Euler(90, 0, 0) * (up * size);
			
			for (int i = 0; i < divisions; i++)
		    {
		        // Each step turns the radius vector by 360/divisions degrees about up; divisions 4
		        // draws a square, zero draws nothing.
		        var rotation = Quaternion.AngleAxis(360.0f / divisions, up);
		        var next = rotation * axisRight;
				
		        Gizmos.DrawLine(position + axisRight, position + next);
				axisRight = next;
		    }
		}
		
		public static void GizmosDrawArrow(Vector3 from, Vector3 to, float arrowSize)
        {
            Gizmos.DrawLine(from, to);

		    var tangent = (to - from);
            tangent = tangent.normalized * arrowSize;
			
		    // The head strokes are rotated about the world Z axis, so they spread in the XY plane.
		    Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, 45) * tangent);
		    Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, -45) * tangent);
		}
	}
}
