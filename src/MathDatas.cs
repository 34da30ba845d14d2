using System;

/// <summary>
/// Sine and cosine of whole degrees, read from a table.
/// </summary>
public class MathDatas {
	
	private static float[] sinTable = MakeSinTable();
	
	private static float[] MakeSinTable() {
		float[] table = new float[360];
		for(int i = 0; i < 360; i++) {
			table[i] = (float)Math.Sin(i * Math.PI / 180.0);
		}
		return table;
	}
	
	public static float Sin(int degree) {
		return sinTable[((degree % 360) + 360) % 360];
	}
	
	public static float Cos(int degree) {
		return Sin(degree + 90);
	}
}
