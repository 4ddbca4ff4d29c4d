using UnityEngine;

namespace tallalin
{
	/// <summary>
	/// Code sample to calculate a path based on Bezier curves
	/// </summary>  
	public static class BezierSpline
	{
		/// <summary>
		/// Get Bezier Control Points
		/// Calculate the first and second control points of a Bezier curve from a set of k points.
		/// This applies to GetFirstControlPoints()
		/// </summary>  
	    public static void GetCurveControlPoints(Vector3[] knots, out Vector3[] firstControlPoints, out Vector3[] secondControlPoints)
		{
			if (knots == null)
			{
				throw new System.ArgumentNullException("knots");
			}

			// n is the number of curve segments, so two knots give one segment and one pair of
			// control points.
			var n = knots.Length - 1;
			if (n < 1)
			{
				throw new System.ArgumentException("At least two knot points required", "knots");
			}

			if (n == 1)
			{
				// Special case: Bezier curve should be a straight line.
				firstControlPoints = new Vector3[1];

				// 3P1 = 2P0 + P3
				firstControlPoints[0].x = (2 * knots[0].x + knots[1].x) / 3;
				firstControlPoints[0].y = (2 * knots[0].y + knots[1].y) / 3;
				
				secondControlPoints = new Vector3[1];
				// P2 = 2P1 â P0
				secondControlPoints[0].x = 2 * firstControlPoints[0].x - knots[0].x;
				secondControlPoints[0].y = 2 * firstControlPoints[0].y - knots[0].y;
				return;
			}

			// Calculate first Bezier control points
			// Right hand side vector
			var rhs = new float[n];

			// Set right hand side X values
			for (var i = 1; i < n - 1; ++i)
			{
				rhs[i] = 4 * knots[i].x + 2 * knots[i + 1].x;
			}
				
			// The first and last rows use the end-point equations; the interior rows follow the
			// 4*K[i] + 2*K[i+1] pattern.
			rhs[0] = knots[0].x + 2 * knots[1].x;
			rhs[n - 1] = (8 * knots[n - 1].x + knots[n].x) / 2.0f;
			// Get first control points X-values
			var x = GetFirstControlPoints(rhs);

			// Set right hand side Y values
			for (var i = 1; i < n - 1; ++i)
			{
				rhs[i] = 4 * knots[i].y + 2 * knots[i + 1].y;
			}

			rhs[0] = knots[0].y + 2 * knots[1].y;
			rhs[n - 1] = (8 * knots[n - 1].y + knots[n].y) / 2.0f;
			// Get first control points Y-values
			var y = GetFirstControlPoints(rhs);

			// Fill output arrays.
			firstControlPoints = new Vector3[n]; 
			secondControlPoints = new Vector3[n];
			// Only x and y are filled in, so every control point has z equal to zero whatever the
			// knots' z.
			for (var i = 0; i < n; ++i)
			{
				// First control point
				firstControlPoints[i] = new Vector3(x[i], y[i]);
				// Second control point
				if (i < n - 1)
				{
					// The second control point mirrors the next segment's first control point
					// about their shared knot, which keeps the join smooth.
					secondControlPoints[i] = new Vector3(2 * knots[i + 1].x - x[i + 1], 2 * knots[i + 1].y - y[i + 1]);	
				}
				else
			   {
					// The last second control point is the midpoint of the end knot and the last
					// first control point.
					secondControlPoints[i] = new Vector3((knots[n].x + x[n - 1]) / 2, (knots[n].y + y[n - 1]) / 2);
				}
			}
		}

		/// <summary>
		/// Solves the tridiagonal system with diagonal 2, then 4, then 3.5 in the last row, and
		/// off-diagonals 1. Forward elimination is followed by back substitution. With two rows: x0
		/// = r0/2, then b = 3.5 - 0.5 = 3, x1 = (r1 - x0)/3, and finally x0 -= 0.5 * x1.
		/// </summary>
		private static float[] GetFirstControlPoints(float[] rhs)
		{
			var n = rhs.Length;
			var x = new float[n]; // Solution vector.
			var tmp = new float[n]; // Temp workspace.

			var b = 2.0f;
			
			x[0] = rhs[0] / b;
			for (var i = 1; i < n; ++i) // Decomposition and forward substitution.
			{
				tmp[i] = 1 / b;
				b = (i < n - 1 ? 4.0f : 3.5f) - tmp[i];
				x[i] = (rhs[i] - x[i - 1]) / b;
			}
			
			for (var i = 1; i < n; ++i)
			{
				x[n - i - 1] -= tmp[n - i] * x[n - i]; // Backsubstitution.
			}
			return x;
		}
	}
}
