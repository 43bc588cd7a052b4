/// <summary>
/// Background music. Values index the clip table filled from SndBgMusic's fields in order, so the
/// members follow those fields; Max is the bound. level.csv names the music by member name.
/// </summary>
public enum ESndBgMusic {
	None,
	MainMenu,
	Music1,
	Music2,
	Music3,
	Max,
}
