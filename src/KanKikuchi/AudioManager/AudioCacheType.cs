namespace KanKikuchi.AudioManager
{
	/// <summary>
	/// オーディオのキャッシュタイプ
	/// </summary>
	public enum AudioCacheType
	{
		/// <summary>
		/// None is zero, so an unset cache type caches nothing.
		/// </summary>
		None,
		All,
		Used,
	}
}
