/*
 * Background music paths kept as string constants, each beginning with the prefix BGM/, and their
 * text is compiled into each caller.
 */
namespace KanKikuchi.AudioManager
{
	/// <summary>
	/// BGMのオーディオパス
	/// </summary>
	public static class BGMPath
	{
		public const string BOSS = "BGM/boss";
		public const string CAT_LIFE = "BGM/Cat Life";
		public const string NATSUYASUMINOTANKEN = "BGM/natsuyasuminotanken";
	}
}
