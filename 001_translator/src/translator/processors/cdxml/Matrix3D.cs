using System;

using translator.utils;

namespace translator.processors.cdxml
{
	/// <summary>
	/// 3-D affine transform: a 3x3 linear part and a translation. Every operation is applied
	/// after the transform built so far, so Transform gives the partial result at each step.
	/// </summary>
	public class Matrix3D
	{
		/// <summary>
		/// Row-vector order, as Matrix2D: [m11, m12, m13, m21, m22, m23, m31, m32, m33, dx, dy, dz].
		/// A point (x, y, z) becomes (x, y, z) * m + (dx, dy, dz).
		/// </summary>
		private double[] values;

		#region Constructor
		public Matrix3D() : this (new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 }) {}

		public Matrix3D(double[] values)
		{
			this.values = values;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Transform a point by the current transformation matrix
		/// </summary>
		public Point Transform(Point originalPoint)
		{
			double[] m = this.values;
			double x = originalPoint.X;
			double y = originalPoint.Y;
			double z = originalPoint.Z;

			return new Point(x * m[0] + y * m[3] + z * m[6] + m[9],
			                 x * m[1] + y * m[4] + z * m[7] + m[10],
			                 x * m[2] + y * m[5] + z * m[8] + m[11]);
		}

		public void Translate(double x, double y, double z)
		{
			this.values[9] += x;
			this.values[10] += y;
			this.values[11] += z;
		}

		/// <summary>
		/// Turns Y towards Z by angle radians, about the X axis.
		/// </summary>
		public void RotateX(double angle)
		{
			double cosinus = Math.Cos(angle);
			double sinus = Math.Sin(angle);

			Multiply(new double[] { 1, 0, 0, 0, cosinus, sinus, 0, -sinus, cosinus, 0, 0, 0 });
		}

		/// <summary>
		/// Turns Z towards X by angle radians, about the Y axis.
		/// </summary>
		public void RotateY(double angle)
		{
			double cosinus = Math.Cos(angle);
			double sinus = Math.Sin(angle);

			Multiply(new double[] { cosinus, 0, -sinus, 0, 1, 0, sinus, 0, cosinus, 0, 0, 0 });
		}

		/// <summary>
		/// Turns X towards Y by angle radians, about the Z axis.
		/// </summary>
		public void RotateZ(double angle)
		{
			double cosinus = Math.Cos(angle);
			double sinus = Math.Sin(angle);

			Multiply(new double[] { cosinus, sinus, 0, -sinus, cosinus, 0, 0, 0, 1, 0, 0, 0 });
		}

		/// <summary>
		/// Skews along Y: x gains tan(angleX) * y and z gains tan(angleZ) * y.
		/// </summary>
		public void SkewY(double angleX, double angleZ)
		{
			Multiply(new double[] { 1, 0, 0, Math.Tan(angleX), 1, Math.Tan(angleZ), 0, 0, 1, 0, 0, 0 });
		}

		public void ScaleXYZ(double xScale, double yScale, double zScale)
		{
			Multiply(new double[] { xScale, 0, 0, 0, yScale, 0, 0, 0, zScale, 0, 0, 0 });
		}

		/// <summary>
		/// Applies next after the current transform: this = this * next.
		/// </summary>
		private void Multiply(double[] next)
		{
			double[] m = this.values;
			double[] result = new double[12];

			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 3; column++)
				{
					result[row * 3 + column] = m[row * 3] * next[column] + m[row * 3 + 1] * next[3 + column] + m[row * 3 + 2] * next[6 + column]
						+ (row == 3 ? next[9 + column] : 0);
				}
			}

			this.values = result;
		}
		#endregion

		#region Properties
		public Matrix3D InverseMatrix
		{
			get
			{
				double[] m = this.values;
				double determinant = m[0] * (m[4] * m[8] - m[5] * m[7])
				                   - m[1] * (m[3] * m[8] - m[5] * m[6])
				                   + m[2] * (m[3] * m[7] - m[4] * m[6]);
				double[] inverse = new double[12];

				inverse[0] = (m[4] * m[8] - m[5] * m[7]) / determinant;
				inverse[1] = (m[2] * m[7] - m[1] * m[8]) / determinant;
				inverse[2] = (m[1] * m[5] - m[2] * m[4]) / determinant;
				inverse[3] = (m[5] * m[6] - m[3] * m[8]) / determinant;
				inverse[4] = (m[0] * m[8] - m[2] * m[6]) / determinant;
				inverse[5] = (m[2] * m[3] - m[0] * m[5]) / determinant;
				inverse[6] = (m[3] * m[7] - m[4] * m[6]) / determinant;
				inverse[7] = (m[1] * m[6] - m[0] * m[7]) / determinant;
				inverse[8] = (m[0] * m[4] - m[1] * m[3]) / determinant;

				// The translation is undone first and then the linear part: -(d * inverse).
				for (int column = 0; column < 3; column++)
				{
					inverse[9 + column] = -(m[9] * inverse[column] + m[10] * inverse[3 + column] + m[11] * inverse[6 + column]);
				}

				return new Matrix3D(inverse);
			}
		}
		#endregion
	}
}
