/*
 * Approximates a cubic Bezier curve by sampled arc lengths, so that point(t) moves at roughly
 * constant speed. Here t is a fraction of the total length, and map turns it back into the curve
 * parameter.
 */
using UnityEngine;

public class LTBezier
{

	public float length;

	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float len;
	private float[] arcLengths;

	public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision)
	{
		this.a = a;
		// These are power-basis coefficients, so bezierPoint evaluates aa·t³ + bb·t² + cc·t + a by
		// Horner's rule.
		aa = -a + 3f * (b - c) + d;
		bb = 3f * (a + c) - 6f * b;
		cc = 3f * (b - a);

		// A precision of 0.05 gives 20 chords and 21 cumulative lengths. length is the sum of the
		// chord lengths.
		len = 1f / precision;
		arcLengths = new float[(int)len + 1];
		arcLengths[0] = 0;

		Vector3 ov = a;
		Vector3 v;
		float clen = 0.0f;
		for (int i = 1; i <= len; i++)
		{
			v = bezierPoint(i * precision);
			clen += (ov - v).magnitude;
			arcLengths[i] = clen;
			ov = v;
		}
		length = clen;
	}

	private float map(float u)
	{
		float targetLength = u * arcLengths[(int)len];
		int low = 0;
		int high = (int)len;
		int index = 0;
		while (low < high)
		{
			index = low + ((int)((high - low) / 2f) | 0);
			if (arcLengths[index] < targetLength)
			{
				low = index + 1;
			}
			else
			{
				high = index;
			}
		}
		if (arcLengths[index] > targetLength)
		{
			index--;
		}
		if (index < 0)
		{
			index = 0;
		}
		// Interpolates linearly inside the found chord. With 20 chords and a target halfway
		// between arcLengths[7] and arcLengths[8], this returns 7.5/20 = 0.375.
		return (index + (targetLength - arcLengths[index]) / (arcLengths[index + 1] - arcLengths[index])) / len;
	}

	private Vector3 bezierPoint(float t)
	{
		return ((aa * t + bb) * t + cc) * t + a;
	}

	public Vector3 point(float t)
	{
		return bezierPoint(map(t));
	}

}
