public class TuningData {
	// power-up durations in seconds, by power-up level 0..5
	public static float[] RageLevels = { 5f, 6f, 7f, 8f, 9f, 10f };
	public static float[] GuitarRiffLevels = { 4f, 5f, 6f, 7f, 8f, 9f };
	public static float[] PlatinumRecordLevels = { 6f, 7f, 8f, 9f, 10f, 12f };
	public static float[] ShadesLevels = { 6f, 7f, 8f, 9f, 10f, 12f };
	public static float[] GuitarSpinLevels = { 4f, 5f, 6f, 7f, 8f, 9f };
	// upgrade prices in gold records, by current level 0..4
	public static int[] PowerupLevelPrices = { 250, 500, 1000, 2000, 4000 };
	public static int[] PowerupChancePrices = { 300, 600, 1200, 2400, 4800 };
	// share (0..100) of broken things that drop coins
	public static int GeneratedCoinChancePerc = 25;
}
