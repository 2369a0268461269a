/*
 * Wraps a System.Drawing.Drawing2D Matrix whose Elements are ordered m11, m12, m21, m22, dx, dy.
 * Each change reads the six values, computes new ones and swaps in a new Matrix, and Transform
 * maps points through the current one. Rotate and ScaleXY also act on dx and dy, so they apply
 * after any earlier translation.
 */
using System;
using System.Drawing.Drawing2D;

using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Matrix of up to 6 values
	/// </summary>
	public class Matrix2D
	{
		/// <summary>
		/// Replaced by a new Matrix on every change; until the first change it is the instance
		/// given to the constructor.
		/// </summary>
		private Matrix transform;

		#region Constructor
		public Matrix2D() : this (new Matrix()) {}

		public Matrix2D(Matrix transform)
		{
			this.transform = transform;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Transform a point by the current transformation matrix
		/// </summary>
		/// <param name="originalPoint">Point to transform</param>
		/// <returns>The transformed point</returns>
		public Point Transform(Point originalPoint)
		{
			// The point travels as a float, so double coordinates lose precision both ways.
			Point transformedPoint = new Point();
			System.Drawing.PointF[] tmpPoint = new System.Drawing.PointF[1];

			tmpPoint[0] = new System.Drawing.PointF((float) originalPoint.X, (float) originalPoint.Y);
			this.transform.TransformPoints(tmpPoint);

			transformedPoint = new Point((double) tmpPoint[0].X, (double) tmpPoint[0].Y);

			return transformedPoint;
		}

		public void Translate(Point translateToPoint)
		{
			Translate(translateToPoint.X, translateToPoint.Y);
		}

		public void Translate(double x, double y)
		{
			float[] matrix = this.MatrixValues;

			// The offset is added straight to dx and dy. Starting from identity, Translate(3, 4)
			// gives dx 3 and dy 4.
			matrix[4] += (float) x;
			matrix[5] += (float) y;

			this.transform = new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);
		}

		public void Rotate(double angle)
		{
			float[] matrix = this.MatrixValues;
			double cosinus = Math.Cos(angle);
			double sinus = Math.Sin(angle);
			double a, b;

			// 0 & 1
			a = cosinus * matrix[0] - sinus * matrix[1];
			b = cosinus * matrix[1] + sinus * matrix[0];

			matrix[0] = (float) a;
			matrix[1] = (float) b;

			// 2 & 3
			a = cosinus * matrix[2] - sinus * matrix[3];
			b = cosinus * matrix[3] + sinus * matrix[2];

			matrix[2] = (float) a;
			matrix[3] = (float) b;

			// 4 & 5
			a = cosinus * matrix[4] - sinus * matrix[5];
			b = cosinus * matrix[5] + sinus * matrix[4];

			matrix[4] = (float) a;
			matrix[5] = (float) b;

			this.transform = new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);
		}

		public void SkewXY(double angleX, double angleY)
		{
			float tanX = (float) Math.Tan(angleX);
			float tanY = (float) Math.Tan(angleY);
			float[] matrix = this.MatrixValues;
			float tempA, tempB, tempC, tempD;

			// Rows change as m11 += tanY * m12 and m12 += tanX * m11, both using the old values;
			// dx and dy stay as they are. Starting from identity, angleX pi/4 gives m12 = 1.
			tempA = tanX * matrix[0] + matrix[1];
			tempC = tanX * matrix[2] + matrix[3];
			tempB = tanY * matrix[1] + matrix[0];
			tempD = tanY * matrix[3] + matrix[2];

			matrix[0] = tempB;
			matrix[1] = tempA;
			matrix[2] = tempD;
			matrix[3] = tempC;

			this.transform = new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);
		}

		public void Scale(double scale)
		{
			ScaleXY(scale, scale);
		}

		public void ScaleXY(double xScale, double yScale)
		{
			float[] matrix = this.MatrixValues;
			// Even indices (m11, m21, dx) take xScale and odd ones (m12, m22, dy) take yScale, so
			// the translation is scaled too.
			for (int i = 0; i < matrix.Length; i++)
			{
				if (i % 2 == 0)
				{
					matrix[i] *= (float) xScale;
				}
				else
				{
					matrix[i] *= (float) yScale;
				}
			}

			this.transform = new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Callers edit the returned array and build a new Matrix from it. The float[6] allocated
		/// first is replaced by Elements.
		/// </summary>
		public float[] MatrixValues
		{
			get
			{
				float[] matrix = new float[6];

				matrix = this.transform.Elements;

				return matrix;
			}
		}

		/// <summary>
		/// Each call returns a new Matrix2D.
		/// </summary>
		public Matrix2D InverseMatrix
		{
			get
			{
				// Invert changes the matrix it is called on, so it is called on a copy and this
				// Matrix2D keeps its own Matrix.
				Matrix inverted = this.transform.Clone();
				inverted.Invert();
				Matrix2D inverse = new Matrix2D(inverted);

				return inverse;
			}
		}

		/// <summary>
		/// Reports whether the wrapped matrix is the identity.
		/// </summary>
		public bool Identity
		{
			get { return this.transform.IsIdentity; }
		}
		#endregion
	}
}
