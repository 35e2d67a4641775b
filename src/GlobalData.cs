/// <summary>
/// Shared constants: the reference GUI size, an ad count, and a seven-entry daily reward table.
/// </summary>
public class GlobalData
{
	public const int GUI_WIDTH = 1136;
	public const int GUI_HEIGHT = 640;
	public const int DEFAULT_AD_TO_TIPS_CNT = 5;

    public static int[] DAY_REWARD = new int[]{
        25, 30, 35, 40, 45, 50, 100
    };
}
